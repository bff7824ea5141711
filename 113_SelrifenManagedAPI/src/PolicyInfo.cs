/*
 * Maps a row of the main.policy_info table to an object keyed by PolicyID, and keeps three child
 * collections linked to it in both directions: PolicyClient, PolicyInfoOptions and PolicySchedule.
 * Each scalar setter first compares against the stored value. Only on a real change does it raise
 * PropertyChanging, store the value, then raise PropertyChanged with the property name, so a
 * listener sees the old state before the write. The constructor gives every child set a pair of
 * callbacks. Adding a child to a set points the child's PolicyInfo here, and removing it clears
 * that reference.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_info")]
	public class PolicyInfo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared argument with an empty property name goes out on every PropertyChanging, so
		/// listeners learn that this object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Nullable<bool> _enabled;
		
		private string _policyDescription;
		
		private string _policyID;
		
		private string _policyName;
		
		private string _policyType;
		
		private EntitySet<PolicyClient> _policyClient;

		private EntitySet<PolicyInfoOptions> _policyInfoOptions;
		
		private EntitySet<PolicySchedule> _policySchedule;
		
		public PolicyInfo()
		{
			// The first delegate runs when an entity enters the set and the second when it leaves.
			// The sets exist from construction, so the association getters return them unless a
			// caller assigns another.
			this._policyClient = new EntitySet<PolicyClient>(new Action<PolicyClient>(this.PolicyClient_Attach), new Action<PolicyClient>(this.PolicyClient_Detach));
			this._policyInfoOptions = new EntitySet<PolicyInfoOptions>(new Action<PolicyInfoOptions>(this.PolicyInfoOptions_Attach), new Action<PolicyInfoOptions>(this.PolicyInfoOptions_Detach));
			this._policySchedule = new EntitySet<PolicySchedule>(new Action<PolicySchedule>(this.PolicySchedule_Attach), new Action<PolicySchedule>(this.PolicySchedule_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_enabled", Name="enabled", DbType="bit", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<bool> Enabled
		{
			get
			{
				return this._enabled;
			}
			set
			{
				// The nullable comparison treats null and false as different, so clearing a false
				// value still raises both events; assigning the same value raises none.
				if ((this._enabled != value))
				{
					this.SendPropertyChanging();
					this._enabled = value;
					this.SendPropertyChanged("Enabled");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyDescription", Name="policy_description", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyDescription
		{
			get
			{
				return this._policyDescription;
			}
			set
			{
				if ((this._policyDescription != value))
				{
					this.SendPropertyChanging();
					this._policyDescription = value;
					this.SendPropertyChanged("PolicyDescription");
				}
			}
		}
		
		/// <summary>
		/// Primary key, and the value children match through ThisKey/OtherKey. Children copy it
		/// only when attached, so changing it later leaves their stored PolicyID unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policy_name", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyName
		{
			get
			{
				return this._policyName;
			}
			set
			{
				if ((this._policyName != value))
				{
					this.SendPropertyChanging();
					this._policyName = value;
					this.SendPropertyChanged("PolicyName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyType", Name="policy_type", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyType
		{
			get
			{
				return this._policyType;
			}
			set
			{
				if ((this._policyType != value))
				{
					this.SendPropertyChanging();
					this._policyType = value;
					this.SendPropertyChanged("PolicyType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyClient", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_client_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyClient> PolicyClient
		{
			get
			{
				return this._policyClient;
			}
			// Assigning replaces the whole set, and this setter does not give the new set this
			// object's attach and detach handlers.
			set
			{
				this._policyClient = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyInfoOptions", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_info_options_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyInfoOptions> PolicyInfoOptions
		{
			get
			{
				return this._policyInfoOptions;
			}
			set
			{
				this._policyInfoOptions = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policySchedule", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_schedule_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicySchedule> PolicySchedule
		{
			get
			{
				return this._policySchedule;
			}
			set
			{
				this._policySchedule = value;
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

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
		/// Runs when a client enters the PolicyClient set: PropertyChanging is raised on this
		/// parent before the client's PolicyInfo is pointed here.
		/// </summary>
		private void PolicyClient_Attach(PolicyClient entity)
		{
			this.SendPropertyChanging();
			entity.PolicyInfo = this;
		}
		
		private void PolicyClient_Detach(PolicyClient entity)
		{
			this.SendPropertyChanging();
			entity.PolicyInfo = null;
		}

		/// <summary>
		/// When the add comes from PolicyInfoOptions.PolicyInfo, that setter has already stored
		/// this object, so this assignment stops at its equality guard.
		/// </summary>
		private void PolicyInfoOptions_Attach(PolicyInfoOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicyInfo = this;
		}
		
		private void PolicyInfoOptions_Detach(PolicyInfoOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicyInfo = null;
		}

		/// <summary>
		/// Same pattern for schedules: PolicySchedule.PolicyInfo stores the new parent before
		/// calling Add, so this assignment does not re-enter it.
		/// </summary>
		private void PolicySchedule_Attach(PolicySchedule entity)
		{
			this.SendPropertyChanging();
			entity.PolicyInfo = this;
		}
		
		private void PolicySchedule_Detach(PolicySchedule entity)
		{
			this.SendPropertyChanging();
			entity.PolicyInfo = null;
		}
	}
}
