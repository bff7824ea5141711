/*
 * Maps a row of main.policy_schedule_options, a name/value option owned by one schedule, and
 * raises no change notifications. The PolicySchedule property holds the owner through an
 * EntityRef. It keeps the owner's PolicyScheduleOptions set and the stored ScheduleID in step with
 * that reference.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_schedule_options")]
	public class PolicyScheduleOptions
	{
		
		private string _optionName;
		
		private string _optionValue;
		
		private string _scheduleID;
		
		private EntityRef<PolicySchedule> _policySchedule;
		
		public PolicyScheduleOptions()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleID", Name="schedule_id", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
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
					this._scheduleID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policySchedule", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_schedule_options_0", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public PolicySchedule PolicySchedule
		{
			get
			{
				return this._policySchedule.Entity;
			}
			// The old reference is nulled before Remove and the new one stored before Add.
			// PolicySchedule's detach and attach callbacks therefore find the value already in
			// place and return at the equality guard instead of recursing. Example: moving from
			// schedule S1 to S2 removes this from S1's options, adds it to S2's and copies
			// S2.ScheduleID into the field. Assigning null detaches and sets ScheduleID to null,
			// although the column is declared non-null.
			set
			{
				if ((this._policySchedule.Entity != value))
				{
					if ((this._policySchedule.Entity != null))
					{
						PolicySchedule previousPolicySchedule = this._policySchedule.Entity;
						this._policySchedule.Entity = null;
						previousPolicySchedule.PolicyScheduleOptions.Remove(this);
					}
					this._policySchedule.Entity = value;
					if ((value != null))
					{
						value.PolicyScheduleOptions.Add(this);
						this._scheduleID = value.ScheduleID;
					}
					else
					{
						this._scheduleID = default(string);
					}
				}
			}
		}
	}
}
