/*
 * Holds one row of job query output as a LINQ to SQL entity whose column-backed properties report
 * edits through INotifyPropertyChanging and INotifyPropertyChanged. Each mapped property pairs a
 * private field, named by the Storage setting of its Column attribute, with a setter that compares
 * the incoming value and, only on a difference, raises PropertyChanging through
 * SendPropertyChanging, stores the value, then raises PropertyChanged with the property's name
 * through SendPropertyChanged. LINQ to SQL fills the fields directly when it reads rows, so
 * loading raises no events, while later assignments through the setters do. All PropertyChanging
 * calls share one static empty-name event args instance.
 */
namespace Networker {
    /// <summary>
    /// Implementing both interfaces lets a change tracker or a binding consumer observe edits. The
    /// class is public and not sealed, and both Send methods are protected virtual, so a derived
    /// type can change how notifications go out.
    /// </summary>
    public class JobQueryOutputBase : System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Backing fields are written by LINQ to SQL through the Storage names and by the setters
        /// afterwards; reference and nullable fields start as null, plain int fields start at 0.
        /// </summary>
        private System.Nullable<long> _actualexitcode;
        /// <summary>
        /// This and the other plain int fields (_endtime, _groupdate, _starttime, _topleveljobid,
        /// _parentjobid) read as 0 until assigned, so an unset value cannot be told apart from a
        /// stored 0.
        /// </summary>
        private int _completedSaveTime;
        private string _completionstatus;
        private string _dataprotectionpolicyname;
        private System.Nullable<long> _dataSize;
        private System.Nullable<long> _dedupeSentBytes;
        private string _destinationHost;
        private int _endtime;
        private System.Nullable<long> _estimatedBytes;
        private string _failedsavesets;
        private System.Nullable<int> _fileCount;
        private string _groupName;
        private int _groupdate;
        private string _host;
        private string _client;
        /// <summary>
        /// Backs the primary key; being nullable, it holds null rather than 0 until it is assigned
        /// or loaded.
        /// </summary>
        private System.Nullable<int> _jobid;
        private string _jobstate;
        private string _level;
        private string _jobmessages;
        private string _name;
        private System.Nullable<int> _numberoffiles;
        private string _policyactionname;
        private string _policyName;
        private string _protectionGroups;
        private string _reasonjobwasterminated;
        private string _savesetname;
        private string _sourcehost;
        private int _starttime;
        private int _topleveljobid;
        private int _parentjobid;
        private string _treepath;
        private string _type;
        private string _workflowname;

        /// <summary>
        /// The attribute maps this property to the Actualexitcode column. Storage names
        /// _actualexitcode so LINQ to SQL reads and writes the field without the setter, and
        /// AutoSync.Never stops it from reloading the column after an insert or update. The same
        /// settings repeat on every mapped property below.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_actualexitcode", Name="Actualexitcode", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<long> Actualexitcode {
            get {
                return this._actualexitcode;
            }
            set {
                // On Nullable<long>, != compares HasValue first: null against null is equal and
                // raises nothing, while null against 0 counts as a change. Assigning the value
                // already held therefore raises no events.
                if ((this._actualexitcode != value)) {
                    // PropertyChanging goes out before the field is overwritten so a listener can
                    // still read the old value; swapping these two steps would hand it the new
                    // one.
                    this.SendPropertyChanging();
                    this._actualexitcode = value;
                    // The literal must match the property name exactly; renaming the property
                    // without this string leaves listeners waiting for a name that is never
                    // raised.
                    this.SendPropertyChanged("Actualexitcode");
                }
            }
        }

        /// <summary>
        /// SaveTime has no Column attribute, so LINQ to SQL neither loads nor saves it, and as an
        /// auto-property it raises neither event when set.
        /// </summary>
        public System.DateTime? SaveTime { get; set; }

        /// <summary>
        /// Stored as INTEGER in a non-nullable int; a NULL in this column cannot be materialized
        /// into int, and LINQ to SQL throws when it reads one.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_completedSaveTime", Name="CompletedSaveTime", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CompletedSaveTime {
            get {
                return this._completedSaveTime;
            }
            set {
                if ((this._completedSaveTime != value)) {
                    this.SendPropertyChanging();
                    this._completedSaveTime = value;
                    this.SendPropertyChanged("CompletedSaveTime");
                }
            }
        }
        
        /// <summary>
        /// Text columns map to string. The setter's != compares string contents, so an equal string
        /// in a different instance raises nothing, while null and the empty string count as
        /// different.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_completionstatus", Name="Completionstatus", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Completionstatus {
            get {
                return this._completionstatus;
            }
            set {
                if ((this._completionstatus != value)) {
                    this.SendPropertyChanging();
                    this._completionstatus = value;
                    this.SendPropertyChanged("Completionstatus");
                }
            }
        }
        
        /// <summary>
        /// The column Name is what SQL uses, while the string given to SendPropertyChanged is what
        /// listeners see; here both are spelled the same.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataprotectionpolicyname", Name="Dataprotectionpolicyname", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Dataprotectionpolicyname {
            get {
                return this._dataprotectionpolicyname;
            }
            set {
                if ((this._dataprotectionpolicyname != value)) {
                    this.SendPropertyChanging();
                    this._dataprotectionpolicyname = value;
                    this.SendPropertyChanged("Dataprotectionpolicyname");
                }
            }
        }

        /// <summary>
        /// DbType bigint matches the long field; a NULL in the column loads as null rather than 0,
        /// so code that adds up sizes has to handle the missing case.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataSize", Name="DataSize", DbType="bigint", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<long> DataSize {
            get {
                return this._dataSize;
            }
            set {
                if ((this._dataSize != value)) {
                    this.SendPropertyChanging();
                    this._dataSize = value;
                    this.SendPropertyChanged("DataSize");
                }
            }
        }

        /// <summary>
        /// The setter checks nothing beyond equality: any long, including a negative one, is
        /// stored, and no rule ties this value to DataSize or EstimatedBytes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dedupeSentBytes", Name="DedupeSentBytes", DbType="bigint", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<long> DedupeSentBytes {
            get {
                return this._dedupeSentBytes;
            }
            set {
                if ((this._dedupeSentBytes != value)) {
                    this.SendPropertyChanging();
                    this._dedupeSentBytes = value;
                    this.SendPropertyChanged("DedupeSentBytes");
                }
            }
        }

        /// <summary>
        /// Comparison is ordinal, so values differing only in case or whitespace, for example
        /// "Host" and "host", count as a change and raise both events.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_destinationHost", Name="DestinationHost", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DestinationHost {
            get {
                return this._destinationHost;
            }
            set {
                if ((this._destinationHost != value)) {
                    this.SendPropertyChanging();
                    this._destinationHost = value;
                    this.SendPropertyChanged("DestinationHost");
                }
            }
        }
        
        /// <summary>
        /// Set independently of Starttime; nothing here requires Endtime to be at or after
        /// Starttime.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_endtime", Name="Endtime", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Endtime {
            get {
                return this._endtime;
            }
            set {
                if ((this._endtime != value)) {
                    this.SendPropertyChanging();
                    this._endtime = value;
                    this.SendPropertyChanged("Endtime");
                }
            }
        }

        /// <summary>
        /// Nullable like DataSize, so an absent estimate stays null instead of becoming 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_estimatedBytes", Name="EstimatedBytes", DbType="bigint", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<long> EstimatedBytes {
            get {
                return this._estimatedBytes;
            }
            set {
                if ((this._estimatedBytes != value)) {
                    this.SendPropertyChanging();
                    this._estimatedBytes = value;
                    this.SendPropertyChanged("EstimatedBytes");
                }
            }
        }
        
        /// <summary>
        /// Kept as one string; this class does no splitting or parsing of its contents.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_failedsavesets", Name="Failedsavesets", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Failedsavesets {
            get {
                return this._failedsavesets;
            }
            set {
                if ((this._failedsavesets != value)) {
                    this.SendPropertyChanging();
                    this._failedsavesets = value;
                    this.SendPropertyChanged("Failedsavesets");
                }
            }
        }
        
        /// <summary>
        /// FileCount and Numberoffiles map to separate columns; setting one never touches the
        /// other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCount", Name="FileCount", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> FileCount {
            get {
                return this._fileCount;
            }
            set {
                if ((this._fileCount != value)) {
                    this.SendPropertyChanging();
                    this._fileCount = value;
                    this.SendPropertyChanged("FileCount");
                }
            }
        }

        /// <summary>
        /// Same string pattern as the other text columns; null is accepted and compared like any
        /// value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupName", Name="GroupName", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GroupName {
            get {
                return this._groupName;
            }
            set {
                if ((this._groupName != value)) {
                    this.SendPropertyChanging();
                    this._groupName = value;
                    this.SendPropertyChanged("GroupName");
                }
            }
        }
        
        /// <summary>
        /// Storage must name the field exactly, here _groupdate with lowercase d, because LINQ to
        /// SQL finds the member by that string; renaming the field without updating the attribute
        /// breaks the mapping only at run time.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupdate", Name="GroupDate", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int GroupDate {
            get {
                return this._groupdate;
            }
            set {
                if ((this._groupdate != value)) {
                    this.SendPropertyChanging();
                    this._groupdate = value;
                    this.SendPropertyChanged("GroupDate");
                }
            }
        }
        
        /// <summary>
        /// Client and Host appear in the opposite order from their fields; declaration order does
        /// not affect how columns are mapped.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_client", Name="Client", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Client {
            get {
                return this._client;
            }
            set {
                if ((this._client != value)) {
                    this.SendPropertyChanging();
                    this._client = value;
                    this.SendPropertyChanged("Client");
                }
            }
        }
        
        /// <summary>
        /// Independent of Client, Sourcehost and DestinationHost; no setter copies or checks one
        /// host value against another.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_host", Name="Host", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Host {
            get {
                return this._host;
            }
            set {
                if ((this._host != value)) {
                    this.SendPropertyChanging();
                    this._host = value;
                    this.SendPropertyChanged("Host");
                }
            }
        }
        
        /// <summary>
        /// IsPrimaryKey makes this the identity LINQ to SQL uses to track and update the row, and
        /// IsDbGenerated leaves the value to the database on insert. With AutoSync.Never, the
        /// generated value is not copied back into _jobid after a submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobid", Name="Jobid", DbType="INTEGER", IsPrimaryKey=true, IsDbGenerated=true, AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> Jobid {
            get {
                return this._jobid;
            }
            set {
                if ((this._jobid != value)) {
                    this.SendPropertyChanging();
                    this._jobid = value;
                    this.SendPropertyChanged("Jobid");
                }
            }
        }
        
        /// <summary>
        /// Job state is free text; the setter enforces no fixed set of states.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobstate", Name="Jobstate", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Jobstate {
            get {
                return this._jobstate;
            }
            set {
                if ((this._jobstate != value)) {
                    this.SendPropertyChanging();
                    this._jobstate = value;
                    this.SendPropertyChanged("Jobstate");
                }
            }
        }
        
        /// <summary>
        /// Level is free text with no set of allowed values checked here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_level", Name="Level", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Level {
            get {
                return this._level;
            }
            set {
                if ((this._level != value)) {
                    this.SendPropertyChanging();
                    this._level = value;
                    this.SendPropertyChanged("Level");
                }
            }
        }

        /// <summary>
        /// The whole string is compared on every assignment, so the cost of a set grows with the
        /// length of the messages held.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobmessages", Name="JobMessages", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string JobMessages {
            get {
                return this._jobmessages;
            }
            set {
                if ((this._jobmessages != value)) {
                    this.SendPropertyChanging();
                    this._jobmessages = value;
                    this.SendPropertyChanged("JobMessages");
                }
            }
        }
        
        /// <summary>
        /// Name maps to a column literally called Name; the event carries the same text.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_name", Name="Name", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Name {
            get {
                return this._name;
            }
            set {
                if ((this._name != value)) {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// Nullable, so a missing count loads as null; see FileCount for the separate column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numberoffiles", Name="Numberoffiles", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public System.Nullable<int> Numberoffiles {
            get {
                return this._numberoffiles;
            }
            set {
                if ((this._numberoffiles != value)) {
                    this.SendPropertyChanging();
                    this._numberoffiles = value;
                    this.SendPropertyChanged("Numberoffiles");
                }
            }
        }

        /// <summary>
        /// Action name and PolicyName are stored side by side with no check that they belong
        /// together.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyactionname", Name="Policyactionname", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Policyactionname {
            get {
                return this._policyactionname;
            }
            set {
                if ((this._policyactionname != value)) {
                    this.SendPropertyChanging();
                    this._policyactionname = value;
                    this.SendPropertyChanged("Policyactionname");
                }
            }
        }
        
        /// <summary>
        /// Same pattern as Policyactionname; null and empty differ.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="PolicyName", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PolicyName {
            get {
                return this._policyName;
            }
            set {
                if ((this._policyName != value)) {
                    this.SendPropertyChanging();
                    this._policyName = value;
                    this.SendPropertyChanged("PolicyName");
                }
            }
        }
        
        /// <summary>
        /// Held as a single text value even though the name is plural; no splitting happens here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_protectionGroups", Name="ProtectionGroups", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ProtectionGroups {
            get {
                return this._protectionGroups;
            }
            set {
                if ((this._protectionGroups != value)) {
                    this.SendPropertyChanging();
                    this._protectionGroups = value;
                    this.SendPropertyChanged("ProtectionGroups");
                }
            }
        }

        /// <summary>
        /// A null here means no reason was stored, and any text is accepted as is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_reasonjobwasterminated", Name="Reasonjobwasterminated", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Reasonjobwasterminated {
            get {
                return this._reasonjobwasterminated;
            }
            set {
                if ((this._reasonjobwasterminated != value)) {
                    this.SendPropertyChanging();
                    this._reasonjobwasterminated = value;
                    this.SendPropertyChanged("Reasonjobwasterminated");
                }
            }
        }

        /// <summary>
        /// Stored as plain text; nothing ties it to Failedsavesets.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_savesetname", Name="Savesetname", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Savesetname {
            get {
                return this._savesetname;
            }
            set {
                if ((this._savesetname != value)) {
                    this.SendPropertyChanging();
                    this._savesetname = value;
                    this.SendPropertyChanged("Savesetname");
                }
            }
        }
        
        /// <summary>
        /// Paired in meaning with DestinationHost by name only; the setters work independently.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sourcehost", Name="Sourcehost", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Sourcehost {
            get {
                return this._sourcehost;
            }
            set {
                if ((this._sourcehost != value)) {
                    this.SendPropertyChanging();
                    this._sourcehost = value;
                    this.SendPropertyChanged("Sourcehost");
                }
            }
        }
        
        /// <summary>
        /// Plain int, so an unset start time reads as 0; see Endtime for ordering.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_starttime", Name="Starttime", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Starttime {
            get {
                return this._starttime;
            }
            set {
                if ((this._starttime != value)) {
                    this.SendPropertyChanging();
                    this._starttime = value;
                    this.SendPropertyChanged("Starttime");
                }
            }
        }
        /// <summary>
        /// The link to a parent job is only an integer column here; the class holds no reference to
        /// the parent object, so walking up the tree means querying by this value. A value of 0
        /// also stands for unset.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_parentjobid", Name="ParentJobID", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int ParentJobID {
            get {
                return this._parentjobid;
            }
            set {
                if ((this._parentjobid != value)) {
                    this.SendPropertyChanging();
                    this._parentjobid = value;
                    this.SendPropertyChanged("ParentJobID");
                }
            }
        }
        /// <summary>
        /// Like ParentJobID, a plain int with no check that it names an existing row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_topleveljobid", Name="TopLevelJobID", DbType="INTEGER", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TopLevelJobID {
            get {
                return this._topleveljobid;
            }
            set {
                if ((this._topleveljobid != value)) {
                    this.SendPropertyChanging();
                    this._topleveljobid = value;
                    this.SendPropertyChanged("TopLevelJobID");
                }
            }
        }

        /// <summary>
        /// Stored as text and compared as a whole; this class does not parse the path.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_treepath", Name="Treepath", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Treepath {
            get {
                return this._treepath;
            }
            set {
                if ((this._treepath != value)) {
                    this.SendPropertyChanging();
                    this._treepath = value;
                    this.SendPropertyChanged("Treepath");
                }
            }
        }
        
        /// <summary>
        /// The column is named lowercase "type" while listeners receive "Type"; SQL uses the
        /// attribute's Name, events use the literal in the setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", Name="type", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Type {
            get {
                return this._type;
            }
            set {
                if ((this._type != value)) {
                    this.SendPropertyChanging();
                    this._type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }
        
        /// <summary>
        /// Last mapped column; same compare, notify, store, notify sequence as the rest.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_workflowname", Name="Workflowname", DbType="TEXT", AutoSync=global::System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Workflowname {
            get {
                return this._workflowname;
            }
            set {
                if ((this._workflowname != value)) {
                    this.SendPropertyChanging();
                    this._workflowname = value;
                    this.SendPropertyChanged("Workflowname");
                }
            }
        }
        /// <summary>
        /// Raised before a mapped field changes; LINQ to SQL can subscribe here to record the
        /// original values of an entity it tracks.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        /// <summary>
        /// Raised after the field holds its new value, carrying the property's name.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate into h before the null test means a subscriber removed on another
        /// thread between the test and the call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void SendPropertyChanging() {
            global::System.ComponentModel.PropertyChangingEventHandler h = this.PropertyChanging;
            if ((h != null)) {
                // Passes the shared empty-name args, so listeners learn only that some property is
                // about to change, not which one.
                h(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Called by each setter after the store; overriding it changes notification for every
        /// mapped property at once.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler h = this.PropertyChanged;
            if ((h != null)) {
                // A new args object is made for each call because each one carries a different
                // property name.
                h(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Created once for the type and shared by all instances; the empty name is what lets one
        /// object serve every PropertyChanging call.
        /// </summary>
        private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs("");
    }
}
