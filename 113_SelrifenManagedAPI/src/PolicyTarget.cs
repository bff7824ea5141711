/*
 * Maps a row of main.policy_target, keyed by TargetID. A target sits between a PolicyClient parent
 * matched on ClientID and a set of PolicyTargetOptions matched on TargetID. Column setters raise
 * PropertyChanging before and PropertyChanged after a real change. The PolicyClient setter moves
 * this target between clients' PolicyTarget sets and copies the client's ClientID. The callbacks
 * wired in the constructor point each option's PolicyTarget back here on add or clear it on
 * remove.
 */
using DbLinq.Data.Linq;
using System.Data.Linq.Mapping;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_target")]
	public class PolicyTarget : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Single shared argument with an empty property name, used for every PropertyChanging this
		/// class raises.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _policyID;
		
		private string _clientID;
		
		private string _targetID;
		
		private string _targetName;
		
		private EntitySet<PolicyTargetOptions> _policyTargetOptions;
		
		private EntityRef<PolicyClient> _policyClient;
		
		public PolicyTarget()
		{
			// Add and remove callbacks for the options set; the set exists from construction, and
			// the getter returns it unless a caller replaces it.
			this._policyTargetOptions = new EntitySet<PolicyTargetOptions>(new Action<PolicyTargetOptions>(this.PolicyTargetOptions_Attach), new Action<PolicyTargetOptions>(this.PolicyTargetOptions_Detach));
		}
		
		/// <summary>
		/// Mapped as a plain column; no association in this class reads or fills it.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientID", Name="client_id", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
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
					this.SendPropertyChanging();
					this._clientID = value;
					this.SendPropertyChanged("ClientID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetID", Name="target_id", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string TargetID
		{
			get
			{
				return this._targetID;
			}
			set
			{
				if ((this._targetID != value))
				{
					this.SendPropertyChanging();
					this._targetID = value;
					this.SendPropertyChanged("TargetID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="target_name", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[DebuggerNonUserCode()]
		public string TargetName
		{
			get
			{
				return this._targetName;
			}
			set
			{
				if ((this._targetName != value))
				{
					this.SendPropertyChanging();
					this._targetName = value;
					this.SendPropertyChanged("TargetName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyTargetOptions", OtherKey="TargetID", ThisKey="TargetID", Name="fk_policy_target_options_0")]
		[DebuggerNonUserCode()]
		public EntitySet<PolicyTargetOptions> PolicyTargetOptions
		{
			get
			{
				return this._policyTargetOptions;
			}
			set
			{
				this._policyTargetOptions = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyClient", OtherKey="ClientID", ThisKey="ClientID", Name="fk_policy_target_0", IsForeignKey=true)]
		[DebuggerNonUserCode()]
		public PolicyClient PolicyClient
		{
			get
			{
				return this._policyClient.Entity;
			}
			// Joins on ClientID, not PolicyID. The old reference is cleared before Remove and the
			// new one stored before Add. ClientID is written straight to the field, so linking
			// raises no ClientID notification, and assigning null sets it to null.
			set
			{
				if ((this._policyClient.Entity != value))
				{
					if ((this._policyClient.Entity != null))
					{
						PolicyClient previousPolicyClient = this._policyClient.Entity;
						this._policyClient.Entity = null;
						previousPolicyClient.PolicyTarget.Remove(this);
					}
					this._policyClient.Entity = value;
					if ((value != null))
					{
						value.PolicyTarget.Add(this);
						this._clientID = value.ClientID;
					}
					else
					{
						this._clientID = default(string);
					}
				}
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
		/// If the add comes from PolicyTargetOptions.PolicyTarget, that setter already holds this
		/// target, so the assignment returns at its guard.
		/// </summary>
		private void PolicyTargetOptions_Attach(PolicyTargetOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicyTarget = this;
		}
		
		/// <summary>
		/// Announces a change on this target, then clears the removed option's reference.
		/// </summary>
		private void PolicyTargetOptions_Detach(PolicyTargetOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicyTarget = null;
		}
	}
}
