/*
 * Maps a row of main.policy_schedule, keyed by ScheduleID. A schedule is a child of PolicyInfo and
 * the parent of four collections matched on ScheduleID: PolicyCalendar, PolicyCopy,
 * PolicyScheduleOptions and PolicyWindow. Column setters raise PropertyChanging and
 * PropertyChanged only when the value differs. The PolicyInfo setter moves this schedule between
 * parents' PolicySchedule sets and copies the parent's key into PolicyID. The callbacks wired in
 * the constructor point each child's PolicySchedule back here on add or clear it on remove. Two
 * retention properties live in memory only and carry no column mapping.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_schedule")]
	public class PolicySchedule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging raised here; its empty property name tells listeners
		/// the object changes without saying which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _canonicalLevel;
		
		private string _description;
		
		private System.Nullable<System.DateTime> _effectiveDate;
		
		private System.Nullable<int> _numCopies;
		
		private string _policyID;
		
		private System.Nullable<bool> _scheduleEnabled;
		
		private string _scheduleID;
		
		private string _scheduleName;
		
		private string _scheduleType;
		
		private EntitySet<PolicyCalendar> _policyCalendar;

		private EntitySet<PolicyCopy> _policyCopy;
		
		private EntitySet<PolicyScheduleOptions> _policyScheduleOptions;
		
		private EntitySet<PolicyWindow> _policyWindow;
		
		private EntityRef<PolicyInfo> _policyInfo;

		public PolicySchedule()
		{
			// Each set calls its first delegate when an entity is added and its second when one is
			// removed. All four sets exist from construction, so the getters below return these
			// instances unless a caller replaces them.
			this._policyCalendar = new EntitySet<PolicyCalendar>(new Action<PolicyCalendar>(this.PolicyCalendar_Attach), new Action<PolicyCalendar>(this.PolicyCalendar_Detach));
			this._policyCopy = new EntitySet<PolicyCopy>(new Action<PolicyCopy>(this.PolicyCopy_Attach), new Action<PolicyCopy>(this.PolicyCopy_Detach));
			this._policyScheduleOptions = new EntitySet<PolicyScheduleOptions>(new Action<PolicyScheduleOptions>(this.PolicyScheduleOptions_Attach), new Action<PolicyScheduleOptions>(this.PolicyScheduleOptions_Detach));
			this._policyWindow = new EntitySet<PolicyWindow>(new Action<PolicyWindow>(this.PolicyWindow_Attach), new Action<PolicyWindow>(this.PolicyWindow_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalLevel", Name="canonical_level", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.SendPropertyChanging();
					this._canonicalLevel = value;
					this.SendPropertyChanged("CanonicalLevel");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false describes the column to the mapping; the setter itself does no null
		/// check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_effectiveDate", Name="effective_date", DbType="datetime", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> EffectiveDate
		{
			get
			{
				return this._effectiveDate;
			}
			set
			{
				// The nullable comparison counts a set date and null as unequal, so clearing the
				// date raises both events, while re-assigning an equal date raises none.
				if ((this._effectiveDate != value))
				{
					this.SendPropertyChanging();
					this._effectiveDate = value;
					this.SendPropertyChanged("EffectiveDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numCopies", Name="num_copies", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<int> NumCopies
		{
			get
			{
				return this._numCopies;
			}
			set
			{
				if ((this._numCopies != value))
				{
					this.SendPropertyChanging();
					this._numCopies = value;
					this.SendPropertyChanged("NumCopies");
				}
			}
		}
		
		/// <summary>
		/// Holds the parent's key. The PolicyInfo setter writes the field directly, so linking a
		/// parent changes PolicyID without raising PropertyChanging or PropertyChanged for it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleEnabled", Name="schedule_enabled", DbType="bit", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<bool> ScheduleEnabled
		{
			get
			{
				return this._scheduleEnabled;
			}
			set
			{
				if ((this._scheduleEnabled != value))
				{
					this.SendPropertyChanging();
					this._scheduleEnabled = value;
					this.SendPropertyChanged("ScheduleEnabled");
				}
			}
		}
		
		/// <summary>
		/// Primary key, and the value every child collection matches on. PolicyScheduleOptions
		/// copies it when attached, so changing it afterwards does not rewrite their stored
		/// ScheduleID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleID", Name="schedule_id", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string ScheduleName
		{
			get
			{
				return this._scheduleName;
			}
			set
			{
				if ((this._scheduleName != value))
				{
					this.SendPropertyChanging();
					this._scheduleName = value;
					this.SendPropertyChanged("ScheduleName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleType", Name="schedule_type", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ScheduleType
		{
			get
			{
				return this._scheduleType;
			}
			set
			{
				if ((this._scheduleType != value))
				{
					this.SendPropertyChanging();
					this._scheduleType = value;
					this.SendPropertyChanged("ScheduleType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyCalendar", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_calendar_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyCalendar> PolicyCalendar
		{
			get
			{
				return this._policyCalendar;
			}
			// Replacing the set does not rewire it to this schedule's attach and detach callbacks.
			set
			{
				this._policyCalendar = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyCopy", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_copy_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyCopy> PolicyCopy
		{
			get
			{
				return this._policyCopy;
			}
			set
			{
				this._policyCopy = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyScheduleOptions", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_schedule_options_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyScheduleOptions> PolicyScheduleOptions
		{
			get
			{
				return this._policyScheduleOptions;
			}
			set
			{
				this._policyScheduleOptions = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyWindow", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_window_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyWindow> PolicyWindow
		{
			get
			{
				return this._policyWindow;
			}
			set
			{
				this._policyWindow = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyInfo", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_schedule_0", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public PolicyInfo PolicyInfo
		{
			get
			{
				return this._policyInfo.Entity;
			}
			// Clears the old reference before removing from the old parent's PolicySchedule set,
			// and stores the new one before adding to the new set. PolicyInfo's callbacks assign
			// back into this property, so they find it already set and stop. Example: switching
			// from parent A to B detaches from A, attaches to B and copies B.PolicyID; assigning
			// null leaves PolicyID null.
			set
			{
				if ((this._policyInfo.Entity != value))
				{
					if ((this._policyInfo.Entity != null))
					{
						PolicyInfo previousPolicyInfo = this._policyInfo.Entity;
						this._policyInfo.Entity = null;
						previousPolicyInfo.PolicySchedule.Remove(this);
					}
					this._policyInfo.Entity = value;
					if ((value != null))
					{
						value.PolicySchedule.Add(this);
						this._policyID = value.PolicyID;
					}
					else
					{
						this._policyID = default(string);
					}
				}
			}
		}

		/// <summary>
		/// Plain auto-properties with no column attribute: the mapping neither loads nor saves
		/// them, they raise no change events, and RetentionUnits starts at 0.
		/// </summary>
		public int RetentionUnits { get; set; }

		public string RetentionPeriod { get; set; }

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Uses the shared empty-name argument, so one notification covers whichever property is
		/// about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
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
		/// Raises a change on this schedule, then points the added calendar entry's PolicySchedule
		/// at it.
		/// </summary>
		private void PolicyCalendar_Attach(PolicyCalendar entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = this;
		}
		
		/// <summary>
		/// Mirror of the attach callback: announces a change and clears the removed entry's
		/// reference.
		/// </summary>
		private void PolicyCalendar_Detach(PolicyCalendar entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = null;
		}

		private void PolicyCopy_Attach(PolicyCopy entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = this;
		}
		
		private void PolicyCopy_Detach(PolicyCopy entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = null;
		}

		/// <summary>
		/// When the add comes from PolicyScheduleOptions.PolicySchedule, that setter has already
		/// stored this schedule, so this assignment ends at its equality guard.
		/// </summary>
		private void PolicyScheduleOptions_Attach(PolicyScheduleOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = this;
		}
		
		private void PolicyScheduleOptions_Detach(PolicyScheduleOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = null;
		}

		/// <summary>
		/// Window entries follow the same attach and detach pattern as calendar and copy entries.
		/// </summary>
		private void PolicyWindow_Attach(PolicyWindow entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = this;
		}
		
		private void PolicyWindow_Detach(PolicyWindow entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = null;
		}
	}
}
