#pragma warning disable 1591

namespace Selrifen.ManagedAPI
{
	using System;
	using System.Data.Linq.Mapping;
	using System.Diagnostics;
	using System.ComponentModel;
	using DbLinq.Data.Linq;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_info")]
	public class PolicyInfo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		private bool? _enabled;
		private string _policyDescription;
		private string _policyID;
		private string _policyName;
		private string _policyType;
		private EntitySet<PolicyClient> _policyClient;
		private EntitySet<PolicyInfoOptions> _policyInfoOptions;
		private EntitySet<PolicySchedule> _policySchedule;

		public PolicyInfo()
		{
			this._policyClient = new EntitySet<PolicyClient>(new Action<PolicyClient>(this.PolicyClient_Attach), new Action<PolicyClient>(this.PolicyClient_Detach));
			this._policyInfoOptions = new EntitySet<PolicyInfoOptions>(new Action<PolicyInfoOptions>(this.PolicyInfoOptions_Attach), new Action<PolicyInfoOptions>(this.PolicyInfoOptions_Detach));
			this._policySchedule = new EntitySet<PolicySchedule>(new Action<PolicySchedule>(this.PolicySchedule_Attach), new Action<PolicySchedule>(this.PolicySchedule_Detach));
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_enabled", Name="enabled", DbType="bit", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
		public bool? Enabled
		{
			get
			{
				return this._enabled;
			}
			set
			{
				if ((this._enabled != value))
				{
					this.SendPropertyChanging();
					this._enabled = value;
					this.SendPropertyChanged("Enabled");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyDescription", Name="policy_description", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policy_name", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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

[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyType", Name="policy_type", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
		public EntitySet<PolicyClient> PolicyClient
		{
			get
			{
				return this._policyClient;
			}
			set
			{
				this._policyClient = value;
			}
		}

[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyInfoOptions", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_info_options_0")]
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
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
		
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_info_options")]
	public class PolicyInfoOptions
	{
		private string _optionName;
		private string _optionValue;
		private string _policyID;
		private EntityRef<PolicyInfo> _policyInfo;

		public PolicyInfoOptions()
		{
		}

[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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

[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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

[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
					this._policyID = value;
				}
			}
		}

[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyInfo", OtherKey="PolicyID", ThisKey="PolicyID", Name="fk_policy_info_options_0", IsForeignKey=true)]
		[DebuggerNonUserCode]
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
						previousPolicyInfo.PolicyInfoOptions.Remove(this);
					}
					this._policyInfo.Entity = value;
					if ((value != null))
					{
						value.PolicyInfoOptions.Add(this);
						this._policyID = value.PolicyID;
					}
					else
					{
						this._policyID = default(string);
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_schedule")]
	public class PolicySchedule : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		private string _canonicalLevel;
		private string _description;
		private DateTime? _effectiveDate;
		private int? _numCopies;
		private string _policyID;
		private bool? _scheduleEnabled;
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
			this._policyCalendar = new EntitySet<PolicyCalendar>(new Action<PolicyCalendar>(this.PolicyCalendar_Attach), new Action<PolicyCalendar>(this.PolicyCalendar_Detach));
			this._policyCopy = new EntitySet<PolicyCopy>(new Action<PolicyCopy>(this.PolicyCopy_Attach), new Action<PolicyCopy>(this.PolicyCopy_Detach));
			this._policyScheduleOptions = new EntitySet<PolicyScheduleOptions>(new Action<PolicyScheduleOptions>(this.PolicyScheduleOptions_Attach), new Action<PolicyScheduleOptions>(this.PolicyScheduleOptions_Detach));
			this._policyWindow = new EntitySet<PolicyWindow>(new Action<PolicyWindow>(this.PolicyWindow_Attach), new Action<PolicyWindow>(this.PolicyWindow_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalLevel", Name="canonical_level", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_effectiveDate", Name="effective_date", DbType="datetime", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
		public DateTime? EffectiveDate
		{
			get
			{
				return this._effectiveDate;
			}
			set
			{
				if ((this._effectiveDate != value))
				{
					this.SendPropertyChanging();
					this._effectiveDate = value;
					this.SendPropertyChanged("EffectiveDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_numCopies", Name="num_copies", DbType="integer", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
		public int? NumCopies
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleEnabled", Name="schedule_enabled", DbType="bit", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
		public bool? ScheduleEnabled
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleID", Name="schedule_id", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleType", Name="schedule_type", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
		public EntitySet<PolicyCalendar> PolicyCalendar
		{
			get
			{
				return this._policyCalendar;
			}
			set
			{
				this._policyCalendar = value;
			}
		}

[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyCopy", OtherKey="ScheduleID", ThisKey="ScheduleID", Name="fk_policy_copy_0")]
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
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
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		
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
		
		private void PolicyCalendar_Attach(PolicyCalendar entity)
		{
			this.SendPropertyChanging();
			entity.PolicySchedule = this;
		}
		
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

		public int RetentionUnits { get; set; }
		public string RetentionPeriod { get; set; }
	}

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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleID", Name="schedule_id", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_target")]
	public class PolicyTarget : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		private string _policyID;
		private string _clientID;
		private string _targetID;
		private string _targetName;
		private EntitySet<PolicyTargetOptions> _policyTargetOptions;
		private EntityRef<PolicyClient> _policyClient;
		
		public PolicyTarget()
		{
			this._policyTargetOptions = new EntitySet<PolicyTargetOptions>(new Action<PolicyTargetOptions>(this.PolicyTargetOptions_Attach), new Action<PolicyTargetOptions>(this.PolicyTargetOptions_Detach));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyID", Name="policy_id", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientID", Name="client_id", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetID", Name="target_id", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="target_name", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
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
		[DebuggerNonUserCode]
		public PolicyClient PolicyClient
		{
			get
			{
				return this._policyClient.Entity;
			}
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
		
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void PolicyTargetOptions_Attach(PolicyTargetOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicyTarget = this;
		}
		
		private void PolicyTargetOptions_Detach(PolicyTargetOptions entity)
		{
			this.SendPropertyChanging();
			entity.PolicyTarget = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.policy_target_options")]
	public class PolicyTargetOptions
	{
		private string _optionName;
		private string _optionValue;
		private string _targetID;
		private EntityRef<PolicyTarget> _policyTarget;
		
		public PolicyTargetOptions()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionName", Name="option_name", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_optionValue", Name="option_value", DbType="text", AutoSync=AutoSync.Always)]
		[DebuggerNonUserCode]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetID", Name="target_id", DbType="text", AutoSync=AutoSync.Always, CanBeNull=false)]
		[DebuggerNonUserCode]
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
					this._targetID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_policyTarget", OtherKey="TargetID", ThisKey="TargetID", Name="fk_policy_target_options_0", IsForeignKey=true)]
		[DebuggerNonUserCode]
		public PolicyTarget PolicyTarget
		{
			get
			{
				return this._policyTarget.Entity;
			}
			set
			{
				if ((this._policyTarget.Entity != value))
				{
					if ((this._policyTarget.Entity != null))
					{
						PolicyTarget previousPolicyTarget = this._policyTarget.Entity;
						this._policyTarget.Entity = null;
						previousPolicyTarget.PolicyTargetOptions.Remove(this);
					}
					this._policyTarget.Entity = value;
					if ((value != null))
					{
						value.PolicyTargetOptions.Add(this);
						this._targetID = value.TargetID;
					}
					else
					{
						this._targetID = default(string);
					}
				}
			}
		}
	}
}
#pragma warning restore 1591
