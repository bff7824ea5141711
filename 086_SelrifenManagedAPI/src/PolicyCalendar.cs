/*
 * Maps rows of main.policy_calendar to objects. Each row holds nullable date and time parts (year
 * down to second, week number, day of week), an enabled flag and a text schedule key. The
 * PolicySchedule property links the row to its owning schedule and keeps both sides in step: it
 * unhooks the row from the old schedule's PolicyCalendar collection, hooks it into the new one and
 * copies that schedule's ScheduleID into the key field. Unlike the option and client classes, the
 * setters here raise no change events; they only compare and store.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;

    /// <summary>
    /// Every column below sets IsPrimaryKey=false, so this mapping names no key column for the
    /// calendar table.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_calendar")]
    public class PolicyCalendar
    {
        public PolicyCalendar()
        {
        }

        /// <summary>
        /// Each backing field is named in the Storage string of its ColumnAttribute, so renaming a
        /// field means changing that string to match.
        /// </summary>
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
        /// Holds the schedule object that the association reads and writes; the text value of the
        /// link is kept separately in _scheduleID.
        /// </summary>
        private DbLinq.Data.Linq.EntityRef<PolicySchedule> _policySchedule;

        /// <summary>
        /// This property has no ColumnAttribute, so the attribute mapping binds it to no column and
        /// its value lives only in memory.
        /// </summary>
        public bool IsOneTime { get; set; }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_day", Name="day", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> Day
        {
            get { return this._day; }
            set
            {
                // On Nullable<int> the != operator is lifted: null != 5 is true and the value is
                // stored, but null != null is false and nothing is written.
                if (this._day != value)
                {
                    this._day = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfMonth", Name="day_of_month", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> DayOfMonth
        {
            get { return this._dayOfMonth; }
            set
            {
                if (this._dayOfMonth != value)
                {
                    this._dayOfMonth = value;
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", Name="day_of_week", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> DayOfWeek
        {
            get { return this._dayOfWeek; }
            set
            {
                if (this._dayOfWeek != value)
                {
                    this._dayOfWeek = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_enabled", Name="enabled", DbType="bit", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<bool> Enabled
        {
            get { return this._enabled; }
            set
            {
                if (this._enabled != value)
                {
                    this._enabled = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hour", Name="hour", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> Hour
        {
            get { return this._hour; }
            set
            {
                if (this._hour != value)
                {
                    this._hour = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_minute", Name="minute", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> Minute
        {
            get { return this._minute; }
            set
            {
                if (this._minute != value)
                {
                    this._minute = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_month", Name="month", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> Month
        {
            get { return this._month; }
            set
            {
                if (this._month != value)
                {
                    this._month = value;
                }
            }
        }

        /// <summary>
        /// This key must match PolicySchedule.ScheduleID to form the link. Writing it here changes
        /// only the field; the object held in _policySchedule is left as it is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleID", Name="schedule_id", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string ScheduleID
        {
            get { return this._scheduleID; }
            set
            {
                if (this._scheduleID != value)
                {
                    this._scheduleID = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_second", Name="second", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> Second
        {
            get { return this._second; }
            set
            {
                if (this._second != value)
                {
                    this._second = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_weekNumber", Name="week_number", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> WeekNumber
        {
            get { return this._weekNumber; }
            set
            {
                if (this._weekNumber != value)
                {
                    this._weekNumber = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_year", Name="year", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> Year
        {
            get { return this._year; }
            set
            {
                if (this._year != value)
                {
                    this._year = value;
                }
            }
        }

        /// <summary>
        /// Both ThisKey and OtherKey are ScheduleID, and IsForeignKey marks this side as the one
        /// holding the key column.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policySchedule", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_calendar_0", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public PolicySchedule PolicySchedule
        {
            get { return this._policySchedule.Entity; }
            set
            {
                // The operands are cast to object so that identity is compared, not any overloaded
                // equality. Assigning the schedule already held does nothing, and this check also
                // ends any call back into this setter from the schedule's collection.
                if ((object)this._policySchedule.Entity != (object)value)
                {
                    if ((this._policySchedule.Entity != null))
                    {
                        var previousValue = this._policySchedule.Entity;
                        // The reference is cleared before Remove, so a callback that sets this
                        // property to null finds null already held and stops at the check above.
                        this._policySchedule.Entity = null;
                        previousValue.PolicyCalendar.Remove(this);
                    }
                    // The new schedule is stored before Add, so a callback that assigns this same
                    // schedule back finds it already held.
                    this._policySchedule.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyCalendar.Add(this);
                        // The key is copied from the linked object so that the stored column
                        // matches it; a schedule whose ScheduleID is "S1" leaves _scheduleID as
                        // "S1". Assigning null resets the key to null, even though the column is
                        // declared CanBeNull=false.
                        this._scheduleID = value.ScheduleID;
                    }
                    else
                        this._scheduleID = default(string);
                }
            }
        }
    }
}
