namespace CmdbClientMapping.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PruneSettings", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class PruneSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ActivityLogPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AutoSavedReportsRetentionHoursField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int BackupDataPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BackupDataPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int JobLogMessagePurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool JobLogMessagePurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaintenaceWindowHoursField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaxRowsToPurgeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MediaDataPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MediaDataPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MonthlySummariesPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MonthlySummariesPurgeMonthsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OccupancyDataPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OccupancyDataPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrphanAssetPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OrphanAssetPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OutdatedClientsPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OutdatedClientsPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PolicyDataPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PolicyDataPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ScheduleGroup PruningScheduleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ReportsPruningEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RequestsPruningEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RequestsRetentionDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RetentionDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ServerMessagesPurgeDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ServerMessagesPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SnapshotRetentionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WeeklySummariesPurgeEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WeeklySummariesPurgeWeeksField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ActivityLogPurgeDays {
            get {
                return this.ActivityLogPurgeDaysField;
            }
            set {
                if ((this.ActivityLogPurgeDaysField.Equals(value) != true)) {
                    this.ActivityLogPurgeDaysField = value;
                    this.RaisePropertyChanged("ActivityLogPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AutoSavedReportsRetentionHours {
            get {
                return this.AutoSavedReportsRetentionHoursField;
            }
            set {
                if ((this.AutoSavedReportsRetentionHoursField.Equals(value) != true)) {
                    this.AutoSavedReportsRetentionHoursField = value;
                    this.RaisePropertyChanged("AutoSavedReportsRetentionHours");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BackupDataPurgeDays {
            get {
                return this.BackupDataPurgeDaysField;
            }
            set {
                if ((this.BackupDataPurgeDaysField.Equals(value) != true)) {
                    this.BackupDataPurgeDaysField = value;
                    this.RaisePropertyChanged("BackupDataPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BackupDataPurgeEnabled {
            get {
                return this.BackupDataPurgeEnabledField;
            }
            set {
                if ((this.BackupDataPurgeEnabledField.Equals(value) != true)) {
                    this.BackupDataPurgeEnabledField = value;
                    this.RaisePropertyChanged("BackupDataPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int JobLogMessagePurgeDays {
            get {
                return this.JobLogMessagePurgeDaysField;
            }
            set {
                if ((this.JobLogMessagePurgeDaysField.Equals(value) != true)) {
                    this.JobLogMessagePurgeDaysField = value;
                    this.RaisePropertyChanged("JobLogMessagePurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool JobLogMessagePurgeEnabled {
            get {
                return this.JobLogMessagePurgeEnabledField;
            }
            set {
                if ((this.JobLogMessagePurgeEnabledField.Equals(value) != true)) {
                    this.JobLogMessagePurgeEnabledField = value;
                    this.RaisePropertyChanged("JobLogMessagePurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaintenaceWindowHours {
            get {
                return this.MaintenaceWindowHoursField;
            }
            set {
                if ((this.MaintenaceWindowHoursField.Equals(value) != true)) {
                    this.MaintenaceWindowHoursField = value;
                    this.RaisePropertyChanged("MaintenaceWindowHours");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxRowsToPurge {
            get {
                return this.MaxRowsToPurgeField;
            }
            set {
                if ((this.MaxRowsToPurgeField.Equals(value) != true)) {
                    this.MaxRowsToPurgeField = value;
                    this.RaisePropertyChanged("MaxRowsToPurge");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MediaDataPurgeDays {
            get {
                return this.MediaDataPurgeDaysField;
            }
            set {
                if ((this.MediaDataPurgeDaysField.Equals(value) != true)) {
                    this.MediaDataPurgeDaysField = value;
                    this.RaisePropertyChanged("MediaDataPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MediaDataPurgeEnabled {
            get {
                return this.MediaDataPurgeEnabledField;
            }
            set {
                if ((this.MediaDataPurgeEnabledField.Equals(value) != true)) {
                    this.MediaDataPurgeEnabledField = value;
                    this.RaisePropertyChanged("MediaDataPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MonthlySummariesPurgeEnabled {
            get {
                return this.MonthlySummariesPurgeEnabledField;
            }
            set {
                if ((this.MonthlySummariesPurgeEnabledField.Equals(value) != true)) {
                    this.MonthlySummariesPurgeEnabledField = value;
                    this.RaisePropertyChanged("MonthlySummariesPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MonthlySummariesPurgeMonths {
            get {
                return this.MonthlySummariesPurgeMonthsField;
            }
            set {
                if ((this.MonthlySummariesPurgeMonthsField.Equals(value) != true)) {
                    this.MonthlySummariesPurgeMonthsField = value;
                    this.RaisePropertyChanged("MonthlySummariesPurgeMonths");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OccupancyDataPurgeDays {
            get {
                return this.OccupancyDataPurgeDaysField;
            }
            set {
                if ((this.OccupancyDataPurgeDaysField.Equals(value) != true)) {
                    this.OccupancyDataPurgeDaysField = value;
                    this.RaisePropertyChanged("OccupancyDataPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OccupancyDataPurgeEnabled {
            get {
                return this.OccupancyDataPurgeEnabledField;
            }
            set {
                if ((this.OccupancyDataPurgeEnabledField.Equals(value) != true)) {
                    this.OccupancyDataPurgeEnabledField = value;
                    this.RaisePropertyChanged("OccupancyDataPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OrphanAssetPurgeDays {
            get {
                return this.OrphanAssetPurgeDaysField;
            }
            set {
                if ((this.OrphanAssetPurgeDaysField.Equals(value) != true)) {
                    this.OrphanAssetPurgeDaysField = value;
                    this.RaisePropertyChanged("OrphanAssetPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OrphanAssetPurgeEnabled {
            get {
                return this.OrphanAssetPurgeEnabledField;
            }
            set {
                if ((this.OrphanAssetPurgeEnabledField.Equals(value) != true)) {
                    this.OrphanAssetPurgeEnabledField = value;
                    this.RaisePropertyChanged("OrphanAssetPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OutdatedClientsPurgeDays {
            get {
                return this.OutdatedClientsPurgeDaysField;
            }
            set {
                if ((this.OutdatedClientsPurgeDaysField.Equals(value) != true)) {
                    this.OutdatedClientsPurgeDaysField = value;
                    this.RaisePropertyChanged("OutdatedClientsPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OutdatedClientsPurgeEnabled {
            get {
                return this.OutdatedClientsPurgeEnabledField;
            }
            set {
                if ((this.OutdatedClientsPurgeEnabledField.Equals(value) != true)) {
                    this.OutdatedClientsPurgeEnabledField = value;
                    this.RaisePropertyChanged("OutdatedClientsPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PolicyDataPurgeDays {
            get {
                return this.PolicyDataPurgeDaysField;
            }
            set {
                if ((this.PolicyDataPurgeDaysField.Equals(value) != true)) {
                    this.PolicyDataPurgeDaysField = value;
                    this.RaisePropertyChanged("PolicyDataPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PolicyDataPurgeEnabled {
            get {
                return this.PolicyDataPurgeEnabledField;
            }
            set {
                if ((this.PolicyDataPurgeEnabledField.Equals(value) != true)) {
                    this.PolicyDataPurgeEnabledField = value;
                    this.RaisePropertyChanged("PolicyDataPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ScheduleGroup PruningSchedule {
            get {
                return this.PruningScheduleField;
            }
            set {
                if ((object.ReferenceEquals(this.PruningScheduleField, value) != true)) {
                    this.PruningScheduleField = value;
                    this.RaisePropertyChanged("PruningSchedule");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ReportsPruningEnabled {
            get {
                return this.ReportsPruningEnabledField;
            }
            set {
                if ((this.ReportsPruningEnabledField.Equals(value) != true)) {
                    this.ReportsPruningEnabledField = value;
                    this.RaisePropertyChanged("ReportsPruningEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RequestsPruningEnabled {
            get {
                return this.RequestsPruningEnabledField;
            }
            set {
                if ((this.RequestsPruningEnabledField.Equals(value) != true)) {
                    this.RequestsPruningEnabledField = value;
                    this.RaisePropertyChanged("RequestsPruningEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestsRetentionDays {
            get {
                return this.RequestsRetentionDaysField;
            }
            set {
                if ((this.RequestsRetentionDaysField.Equals(value) != true)) {
                    this.RequestsRetentionDaysField = value;
                    this.RaisePropertyChanged("RequestsRetentionDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetentionDays {
            get {
                return this.RetentionDaysField;
            }
            set {
                if ((this.RetentionDaysField.Equals(value) != true)) {
                    this.RetentionDaysField = value;
                    this.RaisePropertyChanged("RetentionDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServerMessagesPurgeDays {
            get {
                return this.ServerMessagesPurgeDaysField;
            }
            set {
                if ((this.ServerMessagesPurgeDaysField.Equals(value) != true)) {
                    this.ServerMessagesPurgeDaysField = value;
                    this.RaisePropertyChanged("ServerMessagesPurgeDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ServerMessagesPurgeEnabled {
            get {
                return this.ServerMessagesPurgeEnabledField;
            }
            set {
                if ((this.ServerMessagesPurgeEnabledField.Equals(value) != true)) {
                    this.ServerMessagesPurgeEnabledField = value;
                    this.RaisePropertyChanged("ServerMessagesPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SnapshotRetention {
            get {
                return this.SnapshotRetentionField;
            }
            set {
                if ((this.SnapshotRetentionField.Equals(value) != true)) {
                    this.SnapshotRetentionField = value;
                    this.RaisePropertyChanged("SnapshotRetention");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WeeklySummariesPurgeEnabled {
            get {
                return this.WeeklySummariesPurgeEnabledField;
            }
            set {
                if ((this.WeeklySummariesPurgeEnabledField.Equals(value) != true)) {
                    this.WeeklySummariesPurgeEnabledField = value;
                    this.RaisePropertyChanged("WeeklySummariesPurgeEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WeeklySummariesPurgeWeeks {
            get {
                return this.WeeklySummariesPurgeWeeksField;
            }
            set {
                if ((this.WeeklySummariesPurgeWeeksField.Equals(value) != true)) {
                    this.WeeklySummariesPurgeWeeksField = value;
                    this.RaisePropertyChanged("WeeklySummariesPurgeWeeks");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleGroup", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class ScheduleGroup : ScheduleGroupView {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte DayOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EScheduleFrequency FrequencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EScheduleGroupHours HourlyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EScheduleGroupType ScheduleTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> StartDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int StartMinuteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TimezoneIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EScheduleGroupWeekDays WeekDayOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EScheduleGroupWeekDayWeekOfMonth WeekDayWeekOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EScheduleGroupWeekDays WeeklyField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte DayOfMonth {
            get {
                return this.DayOfMonthField;
            }
            set {
                if ((this.DayOfMonthField.Equals(value) != true)) {
                    this.DayOfMonthField = value;
                    this.RaisePropertyChanged("DayOfMonth");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EScheduleFrequency Frequency {
            get {
                return this.FrequencyField;
            }
            set {
                if ((this.FrequencyField.Equals(value) != true)) {
                    this.FrequencyField = value;
                    this.RaisePropertyChanged("Frequency");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EScheduleGroupHours Hourly {
            get {
                return this.HourlyField;
            }
            set {
                if ((this.HourlyField.Equals(value) != true)) {
                    this.HourlyField = value;
                    this.RaisePropertyChanged("Hourly");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((this.IntervalField.Equals(value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEnabled {
            get {
                return this.IsEnabledField;
            }
            set {
                if ((this.IsEnabledField.Equals(value) != true)) {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EScheduleGroupType ScheduleType {
            get {
                return this.ScheduleTypeField;
            }
            set {
                if ((this.ScheduleTypeField.Equals(value) != true)) {
                    this.ScheduleTypeField = value;
                    this.RaisePropertyChanged("ScheduleType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> StartDateTime {
            get {
                return this.StartDateTimeField;
            }
            set {
                if ((this.StartDateTimeField.Equals(value) != true)) {
                    this.StartDateTimeField = value;
                    this.RaisePropertyChanged("StartDateTime");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StartMinute {
            get {
                return this.StartMinuteField;
            }
            set {
                if ((this.StartMinuteField.Equals(value) != true)) {
                    this.StartMinuteField = value;
                    this.RaisePropertyChanged("StartMinute");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TimezoneId {
            get {
                return this.TimezoneIdField;
            }
            set {
                if ((this.TimezoneIdField.Equals(value) != true)) {
                    this.TimezoneIdField = value;
                    this.RaisePropertyChanged("TimezoneId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EScheduleGroupWeekDays WeekDayOfMonth {
            get {
                return this.WeekDayOfMonthField;
            }
            set {
                if ((this.WeekDayOfMonthField.Equals(value) != true)) {
                    this.WeekDayOfMonthField = value;
                    this.RaisePropertyChanged("WeekDayOfMonth");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EScheduleGroupWeekDayWeekOfMonth WeekDayWeekOfMonth {
            get {
                return this.WeekDayWeekOfMonthField;
            }
            set {
                if ((this.WeekDayWeekOfMonthField.Equals(value) != true)) {
                    this.WeekDayWeekOfMonthField = value;
                    this.RaisePropertyChanged("WeekDayWeekOfMonth");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EScheduleGroupWeekDays Weekly {
            get {
                return this.WeeklyField;
            }
            set {
                if ((this.WeeklyField.Equals(value) != true)) {
                    this.WeeklyField = value;
                    this.RaisePropertyChanged("Weekly");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleGroupView", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroupForDisplay))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroup))]
    public class ScheduleGroupView : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroupNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ScheduleGroupIdField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupName {
            get {
                return this.GroupNameField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupNameField, value) != true)) {
                    this.GroupNameField = value;
                    this.RaisePropertyChanged("GroupName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ScheduleGroupId {
            get {
                return this.ScheduleGroupIdField;
            }
            set {
                if ((this.ScheduleGroupIdField.Equals(value) != true)) {
                    this.ScheduleGroupIdField = value;
                    this.RaisePropertyChanged("ScheduleGroupId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdminCustomSqlSettings", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class AdminCustomSqlSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowDeleteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowToRunSpField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowUpdateField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowDelete {
            get {
                return this.AllowDeleteField;
            }
            set {
                if ((this.AllowDeleteField.Equals(value) != true)) {
                    this.AllowDeleteField = value;
                    this.RaisePropertyChanged("AllowDelete");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowToRunSp {
            get {
                return this.AllowToRunSpField;
            }
            set {
                if ((this.AllowToRunSpField.Equals(value) != true)) {
                    this.AllowToRunSpField = value;
                    this.RaisePropertyChanged("AllowToRunSp");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowUpdate {
            get {
                return this.AllowUpdateField;
            }
            set {
                if ((this.AllowUpdateField.Equals(value) != true)) {
                    this.AllowUpdateField = value;
                    this.RaisePropertyChanged("AllowUpdate");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataCollectorSettings", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class DataCollectorSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CollectorNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CommandConcurrencySetting[] CommandConcurrencySettingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DataCollectorIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LogLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MasterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaxConcurrentProcessesPerDcsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MaxConcurrentUpdatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SnapshotLocationField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CollectorName {
            get {
                return this.CollectorNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CollectorNameField, value) != true)) {
                    this.CollectorNameField = value;
                    this.RaisePropertyChanged("CollectorName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public CommandConcurrencySetting[] CommandConcurrencySetting {
            get {
                return this.CommandConcurrencySettingField;
            }
            set {
                if ((object.ReferenceEquals(this.CommandConcurrencySettingField, value) != true)) {
                    this.CommandConcurrencySettingField = value;
                    this.RaisePropertyChanged("CommandConcurrencySetting");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DataCollectorId {
            get {
                return this.DataCollectorIdField;
            }
            set {
                if ((this.DataCollectorIdField.Equals(value) != true)) {
                    this.DataCollectorIdField = value;
                    this.RaisePropertyChanged("DataCollectorId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogLocation {
            get {
                return this.LogLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.LogLocationField, value) != true)) {
                    this.LogLocationField = value;
                    this.RaisePropertyChanged("LogLocation");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Master {
            get {
                return this.MasterField;
            }
            set {
                if ((this.MasterField.Equals(value) != true)) {
                    this.MasterField = value;
                    this.RaisePropertyChanged("Master");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxConcurrentProcessesPerDcs {
            get {
                return this.MaxConcurrentProcessesPerDcsField;
            }
            set {
                if ((this.MaxConcurrentProcessesPerDcsField.Equals(value) != true)) {
                    this.MaxConcurrentProcessesPerDcsField = value;
                    this.RaisePropertyChanged("MaxConcurrentProcessesPerDcs");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxConcurrentUpdates {
            get {
                return this.MaxConcurrentUpdatesField;
            }
            set {
                if ((this.MaxConcurrentUpdatesField.Equals(value) != true)) {
                    this.MaxConcurrentUpdatesField = value;
                    this.RaisePropertyChanged("MaxConcurrentUpdates");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SnapshotLocation {
            get {
                return this.SnapshotLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.SnapshotLocationField, value) != true)) {
                    this.SnapshotLocationField = value;
                    this.RaisePropertyChanged("SnapshotLocation");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
