/*
 * Maps five tables of a policy database to entity classes for DbLinq: calendar rows, client rows
 * and their options, and copy rows and their options. Each column property is bound through its
 * Storage field. Each child class holds an EntityRef to its parent, and the parent exposes a
 * collection of its children. The child-side association setters and the parent-side Attach and
 * Detach callbacks call into each other, and an equality guard ends each round trip after one
 * pass, so the child's foreign-key field ends up copied from the parent's key. Only PolicyClient
 * and PolicyCopy raise change notifications; the other three classes assign their fields silently.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;
using DbLinq.Vendor;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// One row of main.policy_calendar, holding the time fields of a schedule entry. Each is
    /// nullable, so a column left empty in the database reads back as null, and the setters store a
    /// value only when it differs, with no change events.
    /// </summary>
    [Table(Name="main.policy_calendar")]
    public class PolicyCalendar
    {
        
        private System.Nullable<int> _day;
        
        private System.Nullable<int> _dayOfMonth;
        
        private System.Nullable<int> _dayOfWeek;
        
        private System.Nullable<bool> _enabled;
        
        private System.Nullable<int> _hour;
        
        private System.Nullable<int> _minute;
        
        private System.Nullable<int> _month;
        
        private string _scheduleID;
        
        private System.Nullable<int> _second;
        
        private System.Nullable<int> _weekNumber;
        
        private System.Nullable<int> _year;
        
        /// <summary>
        /// Reference to the owning schedule row, matched through the fk_policy_calendar_0
        /// association on ScheduleID; it is read and written only through the PolicySchedule
        /// property below.
        /// </summary>
        private EntityRef<PolicySchedule> _policySchedule;

        /// <summary>
        /// Carries no Column attribute, so the mapper neither loads nor saves it; its value lives
        /// only on this in-memory object and is false unless code sets it.
        /// </summary>
        public bool IsOneTime { get; set; }
        
        public PolicyCalendar()
        {
        }
        
        /// <summary>
        /// Storage names the backing field that the mapper reads and writes. AutoSync.Never means
        /// the value is not refreshed from the database after an insert or update; the same pattern
        /// holds for every column below.
        /// </summary>
        [Column(Storage="_day", Name="day", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> Day
        {
            get
            {
                return this._day;
            }
            set
            {
                // Nullable comparison is lifted: null versus 5 counts as different and null versus
                // null as equal, so the field is written only on a real change.
                if ((this._day != value))
                {
                    this._day = value;
                }
            }
        }
        
        [Column(Storage="_dayOfMonth", Name="day_of_month", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DayOfMonth
        {
            get
            {
                return this._dayOfMonth;
            }
            set
            {
                if ((this._dayOfMonth != value))
                {
                    this._dayOfMonth = value;
                }
            }
        }
        
        [Column(Storage="_dayOfWeek", Name="day_of_week", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DayOfWeek
        {
            get
            {
                return this._dayOfWeek;
            }
            set
            {
                if ((this._dayOfWeek != value))
                {
                    this._dayOfWeek = value;
                }
            }
        }
        
        /// <summary>
        /// A bit column mapped to bool? has three states: true, false, or null when the column is
        /// unset.
        /// </summary>
        [Column(Storage="_enabled", Name="enabled", DbType="bit", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<bool> Enabled
        {
            get
            {
                return this._enabled;
            }
            set
            {
                if ((this._enabled != value))
                {
                    this._enabled = value;
                }
            }
        }
        
        /// <summary>
        /// No range is checked on any of these time fields; whatever integer is assigned is stored
        /// and saved as given.
        /// </summary>
        [Column(Storage="_hour", Name="hour", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> Hour
        {
            get
            {
                return this._hour;
            }
            set
            {
                if ((this._hour != value))
                {
                    this._hour = value;
                }
            }
        }
        
        [Column(Storage="_minute", Name="minute", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> Minute
        {
            get
            {
                return this._minute;
            }
            set
            {
                if ((this._minute != value))
                {
                    this._minute = value;
                }
            }
        }
        
        [Column(Storage="_month", Name="month", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> Month
        {
            get
            {
                return this._month;
            }
            set
            {
                if ((this._month != value))
                {
                    this._month = value;
                }
            }
        }
        
        /// <summary>
        /// The only non-nullable column of this class and the key that ties the row to its
        /// schedule; assigning it here changes only the stored key and does not move
        /// _policySchedule to another schedule object.
        /// </summary>
        [Column(Storage="_scheduleID", Name="schedule_id", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ScheduleID
        {
            get
            {
                return this._scheduleID;
            }
            set
            {
                if ((this._scheduleID != value))
                {
                    this._scheduleID = value;
                }
            }
        }
        
        [Column(Storage="_second", Name="second", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> Second
        {
            get
            {
                return this._second;
            }
            set
            {
                if ((this._second != value))
                {
                    this._second = value;
                }
            }
        }
        
        [Column(Storage="_weekNumber", Name="week_number", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> WeekNumber
        {
            get
            {
                return this._weekNumber;
            }
            set
            {
                if ((this._weekNumber != value))
                {
                    this._weekNumber = value;
                }
            }
        }
        
        [Column(Storage="_year", Name="year", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> Year
        {
            get
            {
                return this._year;
            }
            set
            {
                if ((this._year != value))
                {
                    this._year = value;
                }
            }
        }
        
        /// <summary>
        /// IsForeignKey marks this side as the child that holds the key; the setter keeps the
        /// EntityRef, the schedule's PolicyCalendar collection and _scheduleID in step.
        /// </summary>
        [Association(Storage="_policySchedule", ThisKey="ScheduleID", OtherKey="ScheduleID", IsForeignKey=true, Name="fk_policy_calendar_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public PolicySchedule PolicySchedule
        {
            get
            {
                return this._policySchedule.Entity;
            }
            set
            {
                // Assigning the same schedule object again, or null when already null, exits here.
                // This guard also ends a round trip if the parent's collection assigns this
                // property again during Add or Remove, as the parents' Attach and Detach callbacks
                // in this file do.
                if ((this._policySchedule.Entity != value))
                {
                    if ((this._policySchedule.Entity != null))
                    {
                        PolicySchedule previousPolicySchedule = this._policySchedule.Entity;
                        // The reference is cleared before Remove runs, so if removal sets this
                        // property back to null the guard above sees no change and returns at
                        // once.
                        this._policySchedule.Entity = null;
                        previousPolicySchedule.PolicyCalendar.Remove(this);
                    }
                    this._policySchedule.Entity = value;
                    if ((value != null))
                    {
                        // Add runs after the new reference is stored for the same reason: a
                        // callback that assigns this schedule again finds it already set.
                        value.PolicyCalendar.Add(this);
                        // The key is copied from the parent straight into the field, so
                        // ScheduleID's setter is not invoked.
                        this._scheduleID = value.ScheduleID;
                    }
                    else
                    {
                        // Detaching leaves the row with no schedule key.
                        this._scheduleID = default(string);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// One row of main.policy_client, keyed by ClientID and linked to one PolicyInfo. It owns the
    /// client's option rows and target rows as EntitySets and implements both property-change
    /// interfaces, so listeners hear before and after each column value changes.
    /// </summary>
    [Table(Name="main.policy_client")]
    public class PolicyClient : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Allocated once and shared by every instance; each PropertyChanging raised by this class
        /// passes this same object rather than one built per property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
        
        private string _clientID;
        
        private string _clientName;
        
        private string _clientPlatform;
        
        private string _policyID;
        
        /// <summary>
        /// Children whose ClientID matches this client's; created in the constructor with callbacks
        /// that run on every Add and Remove.
        /// </summary>
        private EntitySet<PolicyClientOptions> _policyClientOptions;
        
        private EntitySet<PolicyTarget> _policyTarget;
        
        /// <summary>
        /// The policy this client belongs to, matched on PolicyID.
        /// </summary>
        private EntityRef<PolicyInfo> _policyInfo;

        public PolicyClient()
        {
            // The sets are wired to the Attach and Detach methods at the end of the class. Adding
            // an option to a client therefore makes the option point back to it and take its
            // ClientID, and targets get the same back-reference assignment.
            this._policyClientOptions = new EntitySet<PolicyClientOptions>(new Action<PolicyClientOptions>(this.PolicyClientOptions_Attach), new Action<PolicyClientOptions>(this.PolicyClientOptions_Detach));
            this._policyTarget = new EntitySet<PolicyTarget>(new Action<PolicyTarget>(this.PolicyTarget_Attach), new Action<PolicyTarget>(this.PolicyTarget_Detach));
        }
        
        /// <summary>
        /// Primary key of the table; changing it does not rewrite options already attached, which
        /// keep the ClientID they copied when they were attached.
        /// </summary>
        [Column(Storage="_clientID", Name="client_id", DbType="text", IsPrimaryKey=true, CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ClientID
        {
            get
            {
                return this._clientID;
            }
            set
            {
                if ((this._clientID != value))
                {
                    // The changing event is raised before the field is written and the changed
                    // event after it, so a listener on PropertyChanging still sees the old value.
                    this.SendPropertyChanging();
                    this._clientID = value;
                    this.SendPropertyChanged("ClientID");
                }
            }
        }
        
        [Column(Storage="_clientName", Name="client_name", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ClientName
        {
            get
            {
                return this._clientName;
            }
            set
            {
                if ((this._clientName != value))
                {
                    this.SendPropertyChanging();
                    this._clientName = value;
                    this.SendPropertyChanged("ClientName");
                }
            }
        }
        
        [Column(Storage="_clientPlatform", Name="client_platform", DbType="text", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ClientPlatform
        {
            get
            {
                return this._clientPlatform;
            }
            set
            {
                if ((this._clientPlatform != value))
                {
                    this.SendPropertyChanging();
                    this._clientPlatform = value;
                    this.SendPropertyChanged("ClientPlatform");
                }
            }
        }
        
        /// <summary>
        /// Foreign key to PolicyInfo; setting it here raises change events but leaves _policyInfo
        /// pointing at the previous PolicyInfo object.
        /// </summary>
        [Column(Storage="_policyID", Name="policy_id", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string PolicyID
        {
            get
            {
                return this._policyID;
            }
            set
            {
                if ((this._policyID != value))
                {
                    this.SendPropertyChanging();
                    this._policyID = value;
                    this.SendPropertyChanged("PolicyID");
                }
            }
        }
        
        /// <summary>
        /// The setter stores the given set as is; it does not re-parent members of the old or new
        /// set, and it raises no change events.
        /// </summary>
        [Association(Storage="_policyClientOptions", ThisKey="ClientID", OtherKey="ClientID", Name="fk_policy_client_options_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public EntitySet<PolicyClientOptions> PolicyClientOptions
        {
            get
            {
                return this._policyClientOptions;
            }
            set
            {
                this._policyClientOptions = value;
            }
        }
        
        /// <summary>
        /// Same storage-only setter as PolicyClientOptions above.
        /// </summary>
        [Association(Storage="_policyTarget", ThisKey="ClientID", OtherKey="ClientID", Name="fk_policy_target_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public EntitySet<PolicyTarget> PolicyTarget
        {
            get
            {
                return this._policyTarget;
            }
            set
            {
                this._policyTarget = value;
            }
        }
        
        /// <summary>
        /// Same three-step reassignment as the calendar's schedule reference: clear the reference
        /// and remove this client from the old policy, store the reference and add it to the new
        /// policy, then copy or clear the key. PolicyID is written to the field directly, so no
        /// PropertyChanging or PropertyChanged fires for it through this path.
        /// </summary>
        [Association(Storage="_policyInfo", ThisKey="PolicyID", OtherKey="PolicyID", Name="fk_policy_client_0", IsForeignKey=true)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public PolicyInfo PolicyInfo
        {
            get
            {
                return this._policyInfo.Entity;
            }
            set
            {
                if ((this._policyInfo.Entity != value))
                {
                    if ((this._policyInfo.Entity != null))
                    {
                        PolicyInfo previousPolicyInfo = this._policyInfo.Entity;
                        this._policyInfo.Entity = null;
                        previousPolicyInfo.PolicyClient.Remove(this);
                    }
                    this._policyInfo.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyClient.Add(this);
                        this._policyID = value.PolicyID;
                    }
                    else
                    {
                        this._policyID = default(string);
                    }
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// An event with no subscribers is null, so the check avoids a NullReferenceException when
        /// nobody listens; it is virtual so a subclass can change how notifications are raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// A new args object is built on each call because it carries the changed property's name.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Called by _policyClientOptions whenever an option is added. It raises PropertyChanging
        /// on this client, with no PropertyChanged afterwards, then points the option at this
        /// client. The option's setter then copies ClientID and, if the option belonged to another
        /// client, first removes it from that client's set.
        /// </summary>
        private void PolicyClientOptions_Attach(PolicyClientOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = this;
        }
        
        /// <summary>
        /// Called on Remove; when the option still points here, clearing its back-reference makes
        /// the option's setter set its ClientID to null.
        /// </summary>
        private void PolicyClientOptions_Detach(PolicyClientOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = null;
        }
        
        /// <summary>
        /// Same pattern for target rows: the target is given this client as its PolicyClient on Add
        /// and null on Remove.
        /// </summary>
        private void PolicyTarget_Attach(PolicyTarget entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = this;
        }
        
        private void PolicyTarget_Detach(PolicyTarget entity)
        {
            this.SendPropertyChanging();
            entity.PolicyClient = null;
        }
    }
    
    /// <summary>
    /// One name/value option of a client in main.policy_client_options; no column is marked as
    /// primary key, and the setters raise no change events.
    /// </summary>
    [Table(Name="main.policy_client_options")]
    public class PolicyClientOptions
    {
        
        private string _clientID;
        
        private string _optionName;
        
        private string _optionValue;
        
        private EntityRef<PolicyClient> _policyClient;
        
        public PolicyClientOptions()
        {
        }
        
        /// <summary>
        /// Also written by the PolicyClient setter below, which copies the client's key into this
        /// field; setting it here does not change which client _policyClient holds.
        /// </summary>
        [Column(Storage="_clientID", Name="client_id", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ClientID
        {
            get
            {
                return this._clientID;
            }
            set
            {
                if ((this._clientID != value))
                {
                    this._clientID = value;
                }
            }
        }
        
        [Column(Storage="_optionName", Name="option_name", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string OptionName
        {
            get
            {
                return this._optionName;
            }
            set
            {
                if ((this._optionName != value))
                {
                    this._optionName = value;
                }
            }
        }
        
        /// <summary>
        /// The only column of this class that may be null.
        /// </summary>
        [Column(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string OptionValue
        {
            get
            {
                return this._optionValue;
            }
            set
            {
                if ((this._optionValue != value))
                {
                    this._optionValue = value;
                }
            }
        }
        
        [Association(Storage="_policyClient", ThisKey="ClientID", OtherKey="ClientID", IsForeignKey=true, Name="fk_policy_client_options_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public PolicyClient PolicyClient
        {
            get
            {
                return this._policyClient.Entity;
            }
            set
            {
                // Example: option O belongs to client A and is assigned client B. O's reference is
                // set to null, and A.PolicyClientOptions.Remove(O) runs A's Detach, which assigns
                // null to O.PolicyClient; the guard sees null equal to null and returns. O's
                // reference becomes B, and B.PolicyClientOptions.Add(O) runs B's Attach, which
                // assigns B and also stops at the guard. Finally O's ClientID becomes B's
                // ClientID.
                if ((this._policyClient.Entity != value))
                {
                    if ((this._policyClient.Entity != null))
                    {
                        PolicyClient previousPolicyClient = this._policyClient.Entity;
                        // Must come before Remove; otherwise Detach's null assignment would find
                        // the old client still set, re-enter this setter as a real change and call
                        // Remove on the same set a second time.
                        this._policyClient.Entity = null;
                        previousPolicyClient.PolicyClientOptions.Remove(this);
                    }
                    this._policyClient.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyClientOptions.Add(this);
                        // The key is taken from the client at this moment; a later change to the
                        // client's ClientID is not copied here.
                        this._clientID = value.ClientID;
                    }
                    else
                    {
                        this._clientID = default(string);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// One row of main.policy_copy, keyed by CopyID and linked to a PolicySchedule. It owns its
    /// option rows through an EntitySet and raises change events as PolicyClient does.
    /// RetentionPeriod and RetentionValue are text columns while RetentionUnits is an integer, and
    /// this class stores them without checking or combining them.
    /// </summary>
    [Table(Name="main.policy_copy")]
    public class PolicyCopy : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Same shared changing-args object as in PolicyClient, held in a separate static field for
        /// this class.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
        
        private string _copyID;
        
        private System.Nullable<int> _copyNo;
        
        private string _residence;
        
        private string _retentionPeriod;
        
        private System.Nullable<int> _retentionUnits;
        
        private string _retentionValue;
        
        private string _scheduleID;
        
        /// <summary>
        /// Option rows whose CopyID matches; callbacks set in the constructor keep each option's
        /// back-reference and CopyID in step.
        /// </summary>
        private EntitySet<PolicyCopyOptions> _policyCopyOptions;
        
        private EntityRef<PolicySchedule> _policySchedule;

        public PolicyCopy()
        {
            this._policyCopyOptions = new EntitySet<PolicyCopyOptions>(new Action<PolicyCopyOptions>(this.PolicyCopyOptions_Attach), new Action<PolicyCopyOptions>(this.PolicyCopyOptions_Detach));
        }
        
        /// <summary>
        /// Primary key; options attached earlier keep the CopyID they copied when attached, so
        /// changing it here does not update them.
        /// </summary>
        [Column(Storage="_copyID", Name="copy_id", DbType="text", IsPrimaryKey=true, CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string CopyID
        {
            get
            {
                return this._copyID;
            }
            set
            {
                if ((this._copyID != value))
                {
                    this.SendPropertyChanging();
                    this._copyID = value;
                    this.SendPropertyChanged("CopyID");
                }
            }
        }
        
        [Column(Storage="_copyNo", Name="copy_no", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> CopyNo
        {
            get
            {
                return this._copyNo;
            }
            set
            {
                if ((this._copyNo != value))
                {
                    this.SendPropertyChanging();
                    this._copyNo = value;
                    this.SendPropertyChanged("CopyNo");
                }
            }
        }
        
        [Column(Storage="_residence", Name="residence", DbType="text", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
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
                    this.SendPropertyChanging();
                    this._residence = value;
                    this.SendPropertyChanged("Residence");
                }
            }
        }
        
        [Column(Storage="_retentionPeriod", Name="retention_period", DbType="text", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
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
                    this.SendPropertyChanging();
                    this._retentionPeriod = value;
                    this.SendPropertyChanged("RetentionPeriod");
                }
            }
        }
        
        [Column(Storage="_retentionUnits", Name="retention_units", DbType="integer", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> RetentionUnits
        {
            get
            {
                return this._retentionUnits;
            }
            set
            {
                if ((this._retentionUnits != value))
                {
                    this.SendPropertyChanging();
                    this._retentionUnits = value;
                    this.SendPropertyChanged("RetentionUnits");
                }
            }
        }
        
        [Column(Storage="_retentionValue", Name="retention_value", DbType="text", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string RetentionValue
        {
            get
            {
                return this._retentionValue;
            }
            set
            {
                if ((this._retentionValue != value))
                {
                    this.SendPropertyChanging();
                    this._retentionValue = value;
                    this.SendPropertyChanged("RetentionValue");
                }
            }
        }
        
        /// <summary>
        /// Raises change events when set directly, but the PolicySchedule setter writes _scheduleID
        /// without them, so listeners see key changes made only through this property.
        /// </summary>
        [Column(Storage="_scheduleID", Name="schedule_id", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string ScheduleID
        {
            get
            {
                return this._scheduleID;
            }
            set
            {
                if ((this._scheduleID != value))
                {
                    this.SendPropertyChanging();
                    this._scheduleID = value;
                    this.SendPropertyChanged("ScheduleID");
                }
            }
        }
        
        /// <summary>
        /// Storage-only setter, as for PolicyClient's sets: the members of either set are not
        /// re-parented.
        /// </summary>
        [Association(Storage="_policyCopyOptions", ThisKey="CopyID", OtherKey="CopyID", Name="fk_policy_copy_options_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public EntitySet<PolicyCopyOptions> PolicyCopyOptions
        {
            get
            {
                return this._policyCopyOptions;
            }
            set
            {
                this._policyCopyOptions = value;
            }
        }
        
        /// <summary>
        /// Same reassignment sequence as PolicyCalendar.PolicySchedule, applied to the schedule's
        /// PolicyCopy collection.
        /// </summary>
        [Association(Storage="_policySchedule", ThisKey="ScheduleID", OtherKey="ScheduleID", IsForeignKey=true, Name="fk_policy_copy_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public PolicySchedule PolicySchedule
        {
            get
            {
                return this._policySchedule.Entity;
            }
            set
            {
                if ((this._policySchedule.Entity != value))
                {
                    if ((this._policySchedule.Entity != null))
                    {
                        PolicySchedule previousPolicySchedule = this._policySchedule.Entity;
                        this._policySchedule.Entity = null;
                        previousPolicySchedule.PolicyCopy.Remove(this);
                    }
                    this._policySchedule.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyCopy.Add(this);
                        this._scheduleID = value.ScheduleID;
                    }
                    else
                    {
                        this._scheduleID = default(string);
                    }
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same null-guarded raising as in PolicyClient.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Runs on every Add to _policyCopyOptions; assigning this copy to the option makes the
        /// option's setter copy CopyID into it. When the option's own setter triggered the Add, its
        /// reference already equals this copy, so the nested assignment stops at its guard.
        /// </summary>
        private void PolicyCopyOptions_Attach(PolicyCopyOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyCopy = this;
        }
        
        /// <summary>
        /// Runs on Remove. If the option still points here, the assignment clears its reference and
        /// its CopyID; if its own setter already cleared the reference, the assignment does
        /// nothing.
        /// </summary>
        private void PolicyCopyOptions_Detach(PolicyCopyOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyCopy = null;
        }
    }
    
    /// <summary>
    /// One name/value option of a copy in main.policy_copy_options: plain fields with no change
    /// events and no primary-key column, linked to its PolicyCopy by CopyID.
    /// </summary>
    [Table(Name="main.policy_copy_options")]
    public class PolicyCopyOptions
    {
        
        private string _copyID;
        
        private string _optionName;
        
        private string _optionValue;
        
        private EntityRef<PolicyCopy> _policyCopy;
        
        public PolicyCopyOptions()
        {
        }
        
        /// <summary>
        /// Also written directly by the PolicyCopy setter below; setting it here does not change
        /// which PolicyCopy object _policyCopy holds.
        /// </summary>
        [Column(Storage="_copyID", Name="copy_id", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string CopyID
        {
            get
            {
                return this._copyID;
            }
            set
            {
                if ((this._copyID != value))
                {
                    this._copyID = value;
                }
            }
        }
        
        [Column(Storage="_optionName", Name="option_name", DbType="text", CanBeNull=false, AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string OptionName
        {
            get
            {
                return this._optionName;
            }
            set
            {
                if ((this._optionName != value))
                {
                    this._optionName = value;
                }
            }
        }
        
        [Column(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public string OptionValue
        {
            get
            {
                return this._optionValue;
            }
            set
            {
                if ((this._optionValue != value))
                {
                    this._optionValue = value;
                }
            }
        }
        
        [Association(Storage="_policyCopy", ThisKey="CopyID", OtherKey="CopyID", IsForeignKey=true, Name="fk_policy_copy_options_0")]
        [System.Diagnostics.DebuggerNonUserCode()]
        public PolicyCopy PolicyCopy
        {
            get
            {
                return this._policyCopy.Entity;
            }
            set
            {
                // Mirrors PolicyClientOptions.PolicyClient: the old copy's reference is cleared
                // before its set's Remove, the new copy is stored before Add, and CopyID follows
                // the new copy or becomes null.
                if ((this._policyCopy.Entity != value))
                {
                    if ((this._policyCopy.Entity != null))
                    {
                        PolicyCopy previousPolicyCopy = this._policyCopy.Entity;
                        // Clearing first lets PolicyCopy's Detach callback return early here
                        // instead of re-entering the removal.
                        this._policyCopy.Entity = null;
                        previousPolicyCopy.PolicyCopyOptions.Remove(this);
                    }
                    this._policyCopy.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyCopyOptions.Add(this);
                        this._copyID = value.CopyID;
                    }
                    else
                    {
                        // With no copy assigned, the option keeps no CopyID.
                        this._copyID = default(string);
                    }
                }
            }
        }
    }
}
