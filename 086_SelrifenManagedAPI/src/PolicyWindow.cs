/*
 * Maps rows of main.policy_window, each giving a day of week with open and close values for one
 * schedule, and links each window to its PolicySchedule. The PolicySchedule property keeps both
 * sides of that link in step. Moving a window detaches it from the old schedule's PolicyWindow
 * collection, adds it to the new one and copies the new schedule's ScheduleID into this row's key
 * field.
 */
namespace Selrifen.ManagedAPI {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System;
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_window")]
    public class PolicyWindow {
        
        private System.Nullable<int> _dayOfWeek;
        
        private string _scheduleID;
        
        private System.Nullable<int> _windowClose;
        
        private System.Nullable<int> _windowOpen;
        
        /// <summary>
        /// The DbLinq EntityRef holds the loaded schedule object, while _scheduleID holds the
        /// column value. The two stay in step only when assignment goes through PolicySchedule; the
        /// ScheduleID setter writes the field alone and leaves the reference as it is.
        /// </summary>
        private DbLinq.Data.Linq.EntityRef<PolicySchedule> _policySchedule;
        
        public PolicyWindow() {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", Name="day_of_week", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> DayOfWeek {
            get {
                return this._dayOfWeek;
            }
            set {
                if ((this._dayOfWeek != value)) {
                    this._dayOfWeek = value;
                }
            }
        }
        
        /// <summary>
        /// CanBeNull=false declares schedule_id as a column that does not accept NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleID", Name="schedule_id", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string ScheduleID {
            get {
                return this._scheduleID;
            }
            set {
                if ((this._scheduleID != value)) {
                    this._scheduleID = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windowClose", Name="window_close", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> WindowClose {
            get {
                return this._windowClose;
            }
            set {
                if ((this._windowClose != value)) {
                    this._windowClose = value;
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_windowOpen", Name="window_open", DbType="integer", AutoSync=AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public System.Nullable<int> WindowOpen {
            get {
                return this._windowOpen;
            }
            set {
                if ((this._windowOpen != value)) {
                    this._windowOpen = value;
                }
            }
        }
        
        /// <summary>
        /// ThisKey and OtherKey both name ScheduleID, so a window belongs to the schedule whose
        /// ScheduleID equals its own.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policySchedule", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_window_0", IsForeignKey=true)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public PolicySchedule PolicySchedule {
            get {
                return this._policySchedule.Entity;
            }
            set {
                // The casts to object force a reference comparison, which bypasses any == overload
                // on PolicySchedule. Reassigning the same instance therefore does nothing.
                if (((object)this._policySchedule.Entity != (object)value)) {
                    if ((this._policySchedule.Entity != null)) {
                        PolicySchedule previousPolicySchedule = this._policySchedule.Entity;
                        // The reference is cleared before Remove. If removing from the old
                        // schedule's collection calls back into this setter with null, that call
                        // sees no schedule to compare against and does nothing, so the removal is
                        // not repeated.
                        this._policySchedule.Entity = null;
                        previousPolicySchedule.PolicyWindow.Remove(this);
                    }
                    this._policySchedule.Entity = value;
                    if ((value != null)) {
                        // For example, moving a window from schedule A to schedule B removes it
                        // from A's PolicyWindow collection, adds it to B's, and sets this window's
                        // ScheduleID to B's ScheduleID.
                        value.PolicyWindow.Add(this);
                        this._scheduleID = value.ScheduleID;
                    }
                    else {
                        // Assigning null leaves the window with no schedule and resets the key
                        // field to null.
                        this._scheduleID = default(string);
                    }
                }
            }
        }
    }
}
