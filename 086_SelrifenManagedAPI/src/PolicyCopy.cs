/*
 * Maps rows of main.policy_copy, keyed by copy_id, to objects that hold a copy number, residence,
 * retention period, units and value, and a schedule key. Each column write raises PropertyChanging
 * before and PropertyChanged after the change. The PolicyCopyOptions set is built with callbacks
 * that point each option's PolicyCopy reference at this copy or clear it. The PolicySchedule
 * property moves the copy between the schedules' PolicyCopy collections and copies the schedule's
 * ScheduleID into the key field.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_copy")]
    public class PolicyCopy : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared, empty-named instance is reused for every changing event, so subscribers are
        /// not told which property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

        public PolicyCopy()
        {
            // The options set starts empty; adding an item runs PolicyCopyOptions_Attach and
            // removing one runs PolicyCopyOptions_Detach.
            _policyCopyOptions = new DbLinq.Data.Linq.EntitySet<PolicyCopyOptions>(new Action<PolicyCopyOptions>(this.PolicyCopyOptions_Attach), new Action<PolicyCopyOptions>(this.PolicyCopyOptions_Detach));
        }

        /// <summary>
        /// The primary key, and the key that option rows match on through their CopyID.
        /// </summary>
        private string _copyID;

        private System.Nullable<int> _copyNo;

        private string _residence;

        private string _retentionPeriod;

        private System.Nullable<int> _retentionUnits;

        private string _retentionValue;

        private string _scheduleID;
    
        private DbLinq.Data.Linq.EntitySet<PolicyCopyOptions> _policyCopyOptions;

        private DbLinq.Data.Linq.EntityRef<PolicySchedule> _policySchedule;
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_copyID", Name="copy_id", DbType="text", IsPrimaryKey=true, IsDbGenerated=false, AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public string CopyID
        {
            get { return this._copyID; }
            set
            {
                if (this._copyID != value)
                {
                    this.SendPropertyChanging();
                    this._copyID = value;
                    this.SendPropertyChanged("CopyID");
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_copyNo", Name="copy_no", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> CopyNo
        {
            get { return this._copyNo; }
            set
            {
                // Lifted comparison: null to 2 counts as a change and fires both events; 2 to 2
                // fires neither.
                if (this._copyNo != value)
                {
                    this.SendPropertyChanging();
                    this._copyNo = value;
                    this.SendPropertyChanged("CopyNo");
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_residence", Name="residence", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Residence
        {
            get { return this._residence; }
            set
            {
                if (this._residence != value)
                {
                    this.SendPropertyChanging();
                    this._residence = value;
                    this.SendPropertyChanged("Residence");
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionPeriod", Name="retention_period", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string RetentionPeriod
        {
            get { return this._retentionPeriod; }
            set
            {
                if (this._retentionPeriod != value)
                {
                    // Retention period and value are stored as free text and retention units as a
                    // nullable integer; this class reads and checks none of them.
                    this.SendPropertyChanging();
                    this._retentionPeriod = value;
                    this.SendPropertyChanged("RetentionPeriod");
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionUnits", Name="retention_units", DbType="integer", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> RetentionUnits
        {
            get { return this._retentionUnits; }
            set
            {
                if (this._retentionUnits != value)
                {
                    this.SendPropertyChanging();
                    this._retentionUnits = value;
                    this.SendPropertyChanged("RetentionUnits");
                }
            }
        }
    
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionValue", Name="retention_value", DbType="text", IsPrimaryKey=false, IsDbGenerated=false, AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string RetentionValue
        {
            get { return this._retentionValue; }
            set
            {
                if (this._retentionValue != value)
                {
                    this.SendPropertyChanging();
                    this._retentionValue = value;
                    this.SendPropertyChanged("RetentionValue");
                }
            }
        }
    
        /// <summary>
        /// Writing this property raises both events but leaves the object in _policySchedule as it
        /// is. The association setter below changes the same field without raising either event.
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
                    this.SendPropertyChanging();
                    this._scheduleID = value;
                    this.SendPropertyChanged("ScheduleID");
                }
            }
        }

        /// <summary>
        /// Links CopyID to PolicyCopyOptions.CopyID. Replacing the set drops the callbacks wired in
        /// the constructor unless the new set was built with them.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyCopyOptions", OtherKey="CopyID", ThisKey="CopyID", Name="fk_policy_copy_options_0")]
        [DebuggerNonUserCode()]
        public DbLinq.Data.Linq.EntitySet<PolicyCopyOptions> PolicyCopyOptions
        {
            get { return this._policyCopyOptions; }
            set { this._policyCopyOptions = value; }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policySchedule", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_copy_0", IsForeignKey=true)]
        [DebuggerNonUserCode()]
        public PolicySchedule PolicySchedule
        {
            get { return this._policySchedule.Entity; }
            set
            {
                // Identity check: assigning the schedule already held does nothing, which ends the
                // mutual calls with that schedule's PolicyCopy collection.
                if ((object)this._policySchedule.Entity != (object)value)
                {
                    if ((this._policySchedule.Entity != null))
                    {
                        var previousValue = this._policySchedule.Entity;
                        // The reference is cleared before Remove, so any callback that sets this
                        // property to null stops at the check above.
                        this._policySchedule.Entity = null;
                        previousValue.PolicyCopy.Remove(this);
                    }
                    this._policySchedule.Entity = value;
                    if ((value != null))
                    {
                        value.PolicyCopy.Add(this);
                        // The key is copied from the schedule so the stored column matches the
                        // link; assigning null sets it to null.
                        this._scheduleID = value.ScheduleID;
                    }
                    else
                        this._scheduleID = default(string);
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging() 
        {
            // Each raiser skips the call when no handler is subscribed, since the event field is
            // then null.
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName) 
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Reports a change on this copy, then points the option at it; the option's setter calls
        /// Add on this set again, and that call stops because the option already holds this copy.
        /// </summary>
        private void PolicyCopyOptions_Attach(PolicyCopyOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyCopy = this;
        }

        /// <summary>
        /// Clears the option's PolicyCopy, which also sets its CopyID to null.
        /// </summary>
        private void PolicyCopyOptions_Detach(PolicyCopyOptions entity)
        {
            this.SendPropertyChanging();
            entity.PolicyCopy = null;
        }
    }
}
