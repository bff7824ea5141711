/*
 * Maps rows of six tables in the main schema onto plain classes, one class per table, through LINQ
 * mapping attributes read by the DbLinq mapper. Every column property keeps its value in a private
 * field whose name the attribute's Storage string spells out. Every setter writes that field only
 * when the new value differs, and raises no change notification. The classes are independent
 * except PolicyWindow, whose PolicySchedule property keeps the schedule's PolicyWindow collection
 * and the local schedule key in step whenever the reference changes. No class here holds behavior
 * beyond these accessors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq.Mapping;
using DbLinq;

namespace Selrifen.ManagedAPI
{
    // Schema: main

    // Table: main.policy_window
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "main.policy_window")]
    public class PolicyWindow
    {
        /// <summary>
        /// Nullable, so the property can hold null for an absent day as well as any int; nothing in
        /// this class restricts the range.
        /// </summary>
        private int? _dayOfWeek;
        /// <summary>
        /// Key shared with the associated PolicySchedule; it is written through ScheduleID and also
        /// directly, bypassing that setter, by the PolicySchedule setter below.
        /// </summary>
        private string _scheduleID;
        private int? _windowClose;
        private int? _windowOpen;
        /// <summary>
        /// Holds the related PolicySchedule instance; the PolicySchedule property reads and writes
        /// its Entity, and this field is the Storage target named by the association attribute.
        /// </summary>
        private DbLinq.Data.Linq.EntityRef<PolicySchedule> _policySchedule;

        /// <summary>
        /// The Storage string must match the private field name exactly, because the mapping finds
        /// the field by name; AutoSync.Never means the mapper does not refresh this value from the
        /// database after an insert or update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_dayOfWeek", Name = "day_of_week", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? DayOfWeek
        {
            get
            {
                return this._dayOfWeek;
            }
            set
            {
                // Lifted comparison of int?: two nulls count as equal and null differs from any
                // number, so setting 3 over null assigns, while setting null over null is skipped.
                if ((this._dayOfWeek != value))
                {
                    this._dayOfWeek = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull = false makes schedule_id the only column in this class declared non-nullable;
        /// the flag is metadata for the mapping, and this setter stores whatever it is given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_scheduleID", Name = "schedule_id", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ScheduleID
        {
            get
            {
                return this._scheduleID;
            }
            set
            {
                // String inequality compares contents, not references, so assigning an equal
                // string built elsewhere leaves the field untouched; setting the key this way
                // updates only _scheduleID, and the PolicySchedule reference changes only through
                // its own setter.
                if ((this._scheduleID != value))
                {
                    this._scheduleID = value;
                }
            }
        }

        /// <summary>
        /// Stored independently of WindowOpen; no code here relates the two values or requires one
        /// to be set when the other is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_windowClose", Name = "window_close", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? WindowClose
        {
            get
            {
                return this._windowClose;
            }
            set
            {
                if ((this._windowClose != value))
                {
                    this._windowClose = value;
                }
            }
        }

        /// <summary>
        /// Pairs with WindowClose on the same row; the setter stores any int or null as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_windowOpen", Name = "window_open", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? WindowOpen
        {
            get
            {
                return this._windowOpen;
            }
            set
            {
                if ((this._windowOpen != value))
                {
                    this._windowOpen = value;
                }
            }
        }

        /// <summary>
        /// Foreign-key association: ScheduleID on this row matches ScheduleID on PolicySchedule,
        /// and this side holds the key, so the setter below keeps _scheduleID in step with
        /// whichever entity it references.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage = "_policySchedule", Name = "fk_policy_window_0", IsForeignKey = true, ThisKey = "ScheduleID", OtherKey = "ScheduleID")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public PolicySchedule PolicySchedule
        {
            get
            {
                return this._policySchedule.Entity;
            }
            set
            {
                // Casting both sides to object forces a reference comparison, so assigning the
                // same instance again does nothing, while a different instance with the same
                // ScheduleID still counts as a change and runs the full detach and attach.
                if (((object)this._policySchedule.Entity != (object)value))
                {
                    // Detach from the old schedule first so it stops listing this window before
                    // the new link is made; with no old schedule there is nothing to remove.
                    if ((this._policySchedule.Entity != null))
                    {
                        // The old reference is saved because Entity is cleared on the next line
                        // and Remove still needs the old schedule.
                        PolicySchedule previousValue = this._policySchedule.Entity;
                        // Entity is cleared before Remove runs, so if Remove leads back into this
                        // setter with null, the comparison above finds null equal to null and
                        // returns instead of removing a second time.
                        this._policySchedule.Entity = null;
                        previousValue.PolicyWindow.Remove(this);
                    }
                    // Stored before the new collection is touched, so if Add leads back into this
                    // setter with the same value, the reference comparison matches and nothing
                    // repeats.
                    this._policySchedule.Entity = value;
                    if ((value != null))
                    {
                        // Add puts this window into the new schedule's collection, so both
                        // directions of the link point at each other.
                        value.PolicyWindow.Add(this);
                        // The key is copied straight into the field, bypassing the ScheduleID
                        // setter; for a schedule whose ScheduleID is "S1", this row's schedule_id
                        // becomes "S1".
                        this._scheduleID = value.ScheduleID;
                    }
                    else
                    {
                        // default(string) is null, so detaching leaves the row with no schedule
                        // key as well as no schedule reference.
                        this._scheduleID = default(string);
                    }
                }
            }
        }
    }
    // Table: main.ResourceCostDetails
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "main.ResourceCostDetails")]
    public class ResourceCostDetails
    {
        /// <summary>
        /// No column of this table is marked IsPrimaryKey, so the mapping names no identity column
        /// for these rows; every column is text except cost_period.
        /// </summary>
        private string _account;
        private string _region;
        /// <summary>
        /// Field names keep underscores while properties use PascalCase, so each Storage string
        /// below must keep the underscored spelling, for example "_resource_id" for ResourceId.
        /// </summary>
        private string _resource_id;
        private string _resource_name;
        private string _description;
        private string _vault;
        private string _cost_type;
        private string _cost_proprietary_identifier;
        /// <summary>
        /// A non-nullable int: an instance whose CostPeriod was never set reads 0, and the property
        /// has no way to hold null.
        /// </summary>
        private int _cost_period;
        /// <summary>
        /// Kept as text rather than a date type; nothing in this class parses or validates its
        /// format.
        /// </summary>
        private string _cost_date;
        /// <summary>
        /// The amount is text as well; any arithmetic needs a parse step outside this class, with
        /// whatever number format that step expects.
        /// </summary>
        private string _cost_amount;

        /// <summary>
        /// Every property in this class follows one pattern: the getter returns the field and the
        /// setter assigns only when the value differs, with no notification or validation.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_account", Name = "account", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Account
        {
            get
            {
                return this._account;
            }
            set
            {
                if ((this._account != value))
                {
                    this._account = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_region", Name = "region", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Region
        {
            get
            {
                return this._region;
            }
            set
            {
                if ((this._region != value))
                {
                    this._region = value;
                }
            }
        }

        /// <summary>
        /// Property ResourceId maps to column resource_id through the field _resource_id; renaming
        /// any of the three means updating the attribute strings to match.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_resource_id", Name = "resource_id", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ResourceId
        {
            get
            {
                return this._resource_id;
            }
            set
            {
                if ((this._resource_id != value))
                {
                    this._resource_id = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_resource_name", Name = "resource_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ResourceName
        {
            get
            {
                return this._resource_name;
            }
            set
            {
                if ((this._resource_name != value))
                {
                    this._resource_name = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_description", Name = "description", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                if ((this._description != value))
                {
                    this._description = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_vault", Name = "vault", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Vault
        {
            get
            {
                return this._vault;
            }
            set
            {
                if ((this._vault != value))
                {
                    this._vault = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cost_type", Name = "cost_type", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostType
        {
            get
            {
                return this._cost_type;
            }
            set
            {
                if ((this._cost_type != value))
                {
                    this._cost_type = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cost_proprietary_identifier", Name = "cost_proprietary_identifier", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostProprietaryIdentifier
        {
            get
            {
                return this._cost_proprietary_identifier;
            }
            set
            {
                if ((this._cost_proprietary_identifier != value))
                {
                    this._cost_proprietary_identifier = value;
                }
            }
        }

        /// <summary>
        /// Integer column mapped to a plain int, unlike PolicyWindow's int? columns, so this
        /// property cannot represent a missing value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cost_period", Name = "cost_period", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int CostPeriod
        {
            get
            {
                return this._cost_period;
            }
            set
            {
                // Plain int comparison: setting 0 on a fresh instance is skipped because the field
                // already defaults to 0.
                if ((this._cost_period != value))
                {
                    this._cost_period = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cost_date", Name = "cost_date", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostDate
        {
            get
            {
                return this._cost_date;
            }
            set
            {
                if ((this._cost_date != value))
                {
                    this._cost_date = value;
                }
            }
        }

        /// <summary>
        /// DbType text on both sides means the column and the property agree on a string form, and
        /// no numeric conversion takes place in this mapping.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_cost_amount", Name = "cost_amount", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CostAmount
        {
            get
            {
                return this._cost_amount;
            }
            set
            {
                if ((this._cost_amount != value))
                {
                    this._cost_amount = value;
                }
            }
        }
    }

    // Table: main.dr_replication_span
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "main.dr_replication_span")]
    public class DrReplicationSpan
    {
        /// <summary>
        /// Backs the only column in this class marked IsPrimaryKey.
        /// </summary>
        private string _key;
        /// <summary>
        /// The two span counts are non-nullable ints that start at 0, while ReplicationCount is
        /// nullable, so only it can stand for an absent value.
        /// </summary>
        private int _spanFailureCount;
        private int _spanSuccessCount;
        private int? _replicationCount;
        /// <summary>
        /// Both timestamp fields are nullable longs stored in integer columns; this class does not
        /// convert them to DateTime or fix their unit.
        /// </summary>
        private long? _firstJobDateTimeUtc;
        private long? _lastJobCompleteTimeUtc;
        /// <summary>
        /// Duration is its own column; nothing here derives it from the two timestamps or checks
        /// that it agrees with them.
        /// </summary>
        private int? _durationSeconds;
        private string _clientName;
        private string _assetName;
        private string _jobStatus;
        private string _canonicalLevel;
        private int? _jobStatusCode;
        /// <summary>
        /// Holds XML as raw text; this class neither parses nor validates it.
        /// </summary>
        private string _jobMessagesXml;
        private string _repSource;
        private string _repDestination;
        /// <summary>
        /// Byte totals use long?, which holds counts past int.MaxValue (2,147,483,647):
        /// 3,000,000,000 fits a long but would overflow an int, and null stays distinct from zero.
        /// </summary>
        private long? _bytesReplicated;
        private long? _bytesSourceProtected;
        private long? _bytesCompressed;
        private long? _bytesPostDedup;

        /// <summary>
        /// IsPrimaryKey marks key as this table's identity column; it is text, and the setter
        /// places no restriction on its value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_key", Name = "key", DbType = "text", IsPrimaryKey = true, AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Key
        {
            get
            {
                return this._key;
            }
            set
            {
                // Same value-compare guard as every setter in this file; a key string equal in
                // content is treated as unchanged.
                if ((this._key != value))
                {
                    this._key = value;
                }
            }
        }

        /// <summary>
        /// The column names span_failurecount and span_successcount join words the property names
        /// split, so each Name string must be copied as written rather than derived from the
        /// property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_spanFailureCount", Name = "span_failurecount", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int SpanFailureCount
        {
            get
            {
                return this._spanFailureCount;
            }
            set
            {
                if ((this._spanFailureCount != value))
                {
                    this._spanFailureCount = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_spanSuccessCount", Name = "span_successcount", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int SpanSuccessCount
        {
            get
            {
                return this._spanSuccessCount;
            }
            set
            {
                if ((this._spanSuccessCount != value))
                {
                    this._spanSuccessCount = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_replicationCount", Name = "replication_count", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? ReplicationCount
        {
            get
            {
                return this._replicationCount;
            }
            set
            {
                if ((this._replicationCount != value))
                {
                    this._replicationCount = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_firstJobDateTimeUtc", Name = "firstjobdatetime_utc", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long? FirstJobDateTimeUtc
        {
            get
            {
                return this._firstJobDateTimeUtc;
            }
            set
            {
                if ((this._firstJobDateTimeUtc != value))
                {
                    this._firstJobDateTimeUtc = value;
                }
            }
        }

        /// <summary>
        /// No check keeps LastJobCompleteTimeUtc at or after FirstJobDateTimeUtc, and either may be
        /// null regardless of the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_lastJobCompleteTimeUtc", Name = "lastjobcompletetime_utc", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long? LastJobCompleteTimeUtc
        {
            get
            {
                return this._lastJobCompleteTimeUtc;
            }
            set
            {
                if ((this._lastJobCompleteTimeUtc != value))
                {
                    this._lastJobCompleteTimeUtc = value;
                }
            }
        }

        /// <summary>
        /// int? allows durations up to int.MaxValue seconds, roughly 68 years (2,147,483,647 /
        /// 31,557,600), with null for unknown.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_durationSeconds", Name = "duration_seconds", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? DurationSeconds
        {
            get
            {
                return this._durationSeconds;
            }
            set
            {
                if ((this._durationSeconds != value))
                {
                    this._durationSeconds = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientName", Name = "client_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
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
                    this._clientName = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_assetName", Name = "asset_name", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AssetName
        {
            get
            {
                return this._assetName;
            }
            set
            {
                if ((this._assetName != value))
                {
                    this._assetName = value;
                }
            }
        }

        /// <summary>
        /// Declared in a different order from the field list, with canonical_level ahead of
        /// jobstatus; member order does not affect the mapping, which goes by the Name strings.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_canonicalLevel", Name = "canonical_level", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string CanonicalLevel
        {
            get
            {
                return this._canonicalLevel;
            }
            set
            {
                if ((this._canonicalLevel != value))
                {
                    this._canonicalLevel = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobStatus", Name = "jobstatus", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string JobStatus
        {
            get
            {
                return this._jobStatus;
            }
            set
            {
                if ((this._jobStatus != value))
                {
                    this._jobStatus = value;
                }
            }
        }

        /// <summary>
        /// Kept alongside the JobStatus text; nothing here ties the code to the text, so each is
        /// set on its own.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobStatusCode", Name = "jobstatuscode", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int? JobStatusCode
        {
            get
            {
                return this._jobStatusCode;
            }
            set
            {
                if ((this._jobStatusCode != value))
                {
                    this._jobStatusCode = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobMessagesXml", Name = "jobmessages_xml", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string JobMessagesXml
        {
            get
            {
                return this._jobMessagesXml;
            }
            set
            {
                if ((this._jobMessagesXml != value))
                {
                    this._jobMessagesXml = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_repSource", Name = "rep_source", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string RepSource
        {
            get
            {
                return this._repSource;
            }
            set
            {
                if ((this._repSource != value))
                {
                    this._repSource = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_repDestination", Name = "rep_destination", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string RepDestination
        {
            get
            {
                return this._repDestination;
            }
            set
            {
                if ((this._repDestination != value))
                {
                    this._repDestination = value;
                }
            }
        }

        /// <summary>
        /// Four byte measures share this pattern; none is computed from another here, and a null or
        /// zero in any of them is stored as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_bytesReplicated", Name = "bytes_replicated", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long? BytesReplicated
        {
            get
            {
                return this._bytesReplicated;
            }
            set
            {
                if ((this._bytesReplicated != value))
                {
                    this._bytesReplicated = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_bytesSourceProtected", Name = "bytes_source_protected", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long? BytesSourceProtected
        {
            get
            {
                return this._bytesSourceProtected;
            }
            set
            {
                if ((this._bytesSourceProtected != value))
                {
                    this._bytesSourceProtected = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_bytesCompressed", Name = "bytes_compressed", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long? BytesCompressed
        {
            get
            {
                return this._bytesCompressed;
            }
            set
            {
                if ((this._bytesCompressed != value))
                {
                    this._bytesCompressed = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_bytesPostDedup", Name = "bytes_postdedup", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long? BytesPostDedup
        {
            get
            {
                return this._bytesPostDedup;
            }
            set
            {
                if ((this._bytesPostDedup != value))
                {
                    this._bytesPostDedup = value;
                }
            }
        }
    }

    // Table: main.dr_alerts
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "main.dr_alerts")]
    public class DrAlert
    {
        /// <summary>
        /// DrAlert and DrEvent have the same shape, with alert_ and event_ prefixes on the matching
        /// columns; no column in either is marked IsPrimaryKey.
        /// </summary>
        private string _alertKey;
        private string _alertType;
        private string _alertCode;
        /// <summary>
        /// Non-nullable long, so an unset time reads 0; this class does not fix the unit of the
        /// integer column.
        /// </summary>
        private long _alertTimeUtc;
        private string _alertStatus;
        private string _alertMessage;
        private string _alertUser;
        private string _alertUserEmail;
        /// <summary>
        /// A plain int defaulting to 0; nothing in this class assigns, increments or checks it.
        /// </summary>
        private int _ordinal;
        private string _clientFqName;

        /// <summary>
        /// AlertKey is a text column without an IsPrimaryKey flag, so the mapping itself does not
        /// treat it as unique.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertKey", Name = "alert_key", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertKey
        {
            get
            {
                return this._alertKey;
            }
            set
            {
                if ((this._alertKey != value))
                {
                    this._alertKey = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertType", Name = "alert_type", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertType
        {
            get
            {
                return this._alertType;
            }
            set
            {
                if ((this._alertType != value))
                {
                    this._alertType = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertCode", Name = "alert_code", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertCode
        {
            get
            {
                return this._alertCode;
            }
            set
            {
                if ((this._alertCode != value))
                {
                    this._alertCode = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertTimeUtc", Name = "alerttime_utc", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long AlertTimeUtc
        {
            get
            {
                return this._alertTimeUtc;
            }
            set
            {
                if ((this._alertTimeUtc != value))
                {
                    this._alertTimeUtc = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertStatus", Name = "alert_status", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertStatus
        {
            get
            {
                return this._alertStatus;
            }
            set
            {
                if ((this._alertStatus != value))
                {
                    this._alertStatus = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertMessage", Name = "alert_message", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertMessage
        {
            get
            {
                return this._alertMessage;
            }
            set
            {
                if ((this._alertMessage != value))
                {
                    this._alertMessage = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertUser", Name = "alert_user", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertUser
        {
            get
            {
                return this._alertUser;
            }
            set
            {
                if ((this._alertUser != value))
                {
                    this._alertUser = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_alertUserEmail", Name = "alert_user_email", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string AlertUserEmail
        {
            get
            {
                return this._alertUserEmail;
            }
            set
            {
                if ((this._alertUserEmail != value))
                {
                    this._alertUserEmail = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ordinal", Name = "ordinal", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int Ordinal
        {
            get
            {
                return this._ordinal;
            }
            set
            {
                if ((this._ordinal != value))
                {
                    this._ordinal = value;
                }
            }
        }

        /// <summary>
        /// The column clientfqname has no underscore, like the same column in DrEvent and DrState;
        /// each of the three classes repeats this field and property rather than sharing a base.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientFqName", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientFqName
        {
            get
            {
                return this._clientFqName;
            }
            set
            {
                if ((this._clientFqName != value))
                {
                    this._clientFqName = value;
                }
            }
        }
    }

    // Table: main.dr_events
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "main.dr_events")]
    public class DrEvent
    {
        /// <summary>
        /// Fields mirror DrAlert one for one, so a column change made to one table's class has to
        /// be made in the other separately.
        /// </summary>
        private string _eventKey;
        private string _eventType;
        private string _eventCode;
        private long _eventTimeUtc;
        private string _eventStatus;
        private string _eventMessage;
        private string _eventUser;
        private string _eventUserEmail;
        private int _ordinal;
        private string _clientFqName;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventKey", Name = "event_key", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventKey
        {
            get
            {
                return this._eventKey;
            }
            set
            {
                if ((this._eventKey != value))
                {
                    this._eventKey = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventType", Name = "event_type", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventType
        {
            get
            {
                return this._eventType;
            }
            set
            {
                if ((this._eventType != value))
                {
                    this._eventType = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventCode", Name = "event_code", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventCode
        {
            get
            {
                return this._eventCode;
            }
            set
            {
                if ((this._eventCode != value))
                {
                    this._eventCode = value;
                }
            }
        }

        /// <summary>
        /// Same non-nullable long, default-0 time as DrAlert.AlertTimeUtc, mapped to eventtime_utc.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventTimeUtc", Name = "eventtime_utc", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long EventTimeUtc
        {
            get
            {
                return this._eventTimeUtc;
            }
            set
            {
                if ((this._eventTimeUtc != value))
                {
                    this._eventTimeUtc = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventStatus", Name = "event_status", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventStatus
        {
            get
            {
                return this._eventStatus;
            }
            set
            {
                if ((this._eventStatus != value))
                {
                    this._eventStatus = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventMessage", Name = "event_message", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventMessage
        {
            get
            {
                return this._eventMessage;
            }
            set
            {
                if ((this._eventMessage != value))
                {
                    this._eventMessage = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventUser", Name = "event_user", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventUser
        {
            get
            {
                return this._eventUser;
            }
            set
            {
                if ((this._eventUser != value))
                {
                    this._eventUser = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_eventUserEmail", Name = "event_user_email", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string EventUserEmail
        {
            get
            {
                return this._eventUserEmail;
            }
            set
            {
                if ((this._eventUserEmail != value))
                {
                    this._eventUserEmail = value;
                }
            }
        }

        /// <summary>
        /// DrAlert and DrEvent both map a column literally named ordinal; this setter accepts any
        /// int, including negatives.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ordinal", Name = "ordinal", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public int Ordinal
        {
            get
            {
                return this._ordinal;
            }
            set
            {
                if ((this._ordinal != value))
                {
                    this._ordinal = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientFqName", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientFqName
        {
            get
            {
                return this._clientFqName;
            }
            set
            {
                if ((this._clientFqName != value))
                {
                    this._clientFqName = value;
                }
            }
        }
    }

    // Table: main.dr_states
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "main.dr_states")]
    public class DrState
    {
        /// <summary>
        /// Field names carry a dr prefix that two property names drop (StateGroupKey, Description),
        /// so the Storage strings follow the fields, not the properties.
        /// </summary>
        private string _drStateGroupKey;
        private string _drDescription;
        private string _stateType;
        private long _stateTimeUtc;
        private string _clientFqName;

        /// <summary>
        /// The group key is plain text without an IsPrimaryKey flag; this class does no grouping of
        /// rows itself.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_drStateGroupKey", Name = "dr_state_group_key", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string StateGroupKey
        {
            get
            {
                return this._drStateGroupKey;
            }
            set
            {
                if ((this._drStateGroupKey != value))
                {
                    this._drStateGroupKey = value;
                }
            }
        }

        /// <summary>
        /// Description here reads column dr_description, whereas ResourceCostDetails.Description
        /// reads description: same property name, different column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_drDescription", Name = "dr_description", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string Description
        {
            get
            {
                return this._drDescription;
            }
            set
            {
                if ((this._drDescription != value))
                {
                    this._drDescription = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_stateType", Name = "state_type", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string StateType
        {
            get
            {
                return this._stateType;
            }
            set
            {
                if ((this._stateType != value))
                {
                    this._stateType = value;
                }
            }
        }

        /// <summary>
        /// Non-nullable long for the state time, so an instance built in code without it carries 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_stateTimeUtc", Name = "statetime_utc", DbType = "integer", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public long StateTimeUtc
        {
            get
            {
                return this._stateTimeUtc;
            }
            set
            {
                if ((this._stateTimeUtc != value))
                {
                    this._stateTimeUtc = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientFqName", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ClientFqName
        {
            get
            {
                return this._clientFqName;
            }
            set
            {
                // Same guard as every other setter: the field is written only when the new string
                // differs in content.
                if ((this._clientFqName != value))
                {
                    this._clientFqName = value;
                }
            }
        }
    }
}
