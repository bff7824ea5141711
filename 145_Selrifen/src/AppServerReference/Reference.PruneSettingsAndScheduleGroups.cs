namespace AppServerReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public partial class PruneSettings {
        
        private int activityLogPurgeDaysField;
        
        private bool activityLogPurgeDaysFieldSpecified;
        
        private int autoSavedReportsRetentionHoursField;
        
        private bool autoSavedReportsRetentionHoursFieldSpecified;
        
        private int backupDataPurgeDaysField;
        
        private bool backupDataPurgeDaysFieldSpecified;
        
        private bool backupDataPurgeEnabledField;
        
        private bool backupDataPurgeEnabledFieldSpecified;
        
        private int selrifenUserAuditPurgeDaysField;
        
        private bool selrifenUserAuditPurgeDaysFieldSpecified;
        
        private bool selrifenUserAuditPurgeEnabledField;
        
        private bool selrifenUserAuditPurgeEnabledFieldSpecified;
        
        private int jobLogMessagePurgeDaysField;
        
        private bool jobLogMessagePurgeDaysFieldSpecified;
        
        private bool jobLogMessagePurgeEnabledField;
        
        private bool jobLogMessagePurgeEnabledFieldSpecified;
        
        private int maintenaceWindowHoursField;
        
        private bool maintenaceWindowHoursFieldSpecified;
        
        private int maxRowsToPurgeField;
        
        private bool maxRowsToPurgeFieldSpecified;
        
        private int mediaDataPurgeDaysField;
        
        private bool mediaDataPurgeDaysFieldSpecified;
        
        private bool mediaDataPurgeEnabledField;
        
        private bool mediaDataPurgeEnabledFieldSpecified;
        
        private bool monthlySummariesPurgeEnabledField;
        
        private bool monthlySummariesPurgeEnabledFieldSpecified;
        
        private int monthlySummariesPurgeMonthsField;
        
        private bool monthlySummariesPurgeMonthsFieldSpecified;
        
        private int occupancyDataPurgeDaysField;
        
        private bool occupancyDataPurgeDaysFieldSpecified;
        
        private bool occupancyDataPurgeEnabledField;
        
        private bool occupancyDataPurgeEnabledFieldSpecified;
        
        private int orphanAssetPurgeDaysField;
        
        private bool orphanAssetPurgeDaysFieldSpecified;
        
        private bool orphanAssetPurgeEnabledField;
        
        private bool orphanAssetPurgeEnabledFieldSpecified;
        
        private int outdatedClientsPurgeDaysField;
        
        private bool outdatedClientsPurgeDaysFieldSpecified;
        
        private bool outdatedClientsPurgeEnabledField;
        
        private bool outdatedClientsPurgeEnabledFieldSpecified;
        
        private int policyDataPurgeDaysField;
        
        private bool policyDataPurgeDaysFieldSpecified;
        
        private bool policyDataPurgeEnabledField;
        
        private bool policyDataPurgeEnabledFieldSpecified;
        
        private ScheduleGroup pruningScheduleField;
        
        private bool reportsPruningEnabledField;
        
        private bool reportsPruningEnabledFieldSpecified;
        
        private bool requestsPruningEnabledField;
        
        private bool requestsPruningEnabledFieldSpecified;
        
        private int requestsRetentionDaysField;
        
        private bool requestsRetentionDaysFieldSpecified;
        
        private int retentionDaysField;
        
        private bool retentionDaysFieldSpecified;
        
        private int serverMessagesPurgeDaysField;
        
        private bool serverMessagesPurgeDaysFieldSpecified;
        
        private bool serverMessagesPurgeEnabledField;
        
        private bool serverMessagesPurgeEnabledFieldSpecified;
        
        private int snapshotRetentionField;
        
        private bool snapshotRetentionFieldSpecified;
        
        private int systemEventsDataPurgeDaysField;
        
        private bool systemEventsDataPurgeDaysFieldSpecified;
        
        private bool systemEventsDataPurgeEnabledField;
        
        private bool systemEventsDataPurgeEnabledFieldSpecified;
        
        private bool weeklySummariesPurgeEnabledField;
        
        private bool weeklySummariesPurgeEnabledFieldSpecified;
        
        private int weeklySummariesPurgeWeeksField;
        
        private bool weeklySummariesPurgeWeeksFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ActivityLogPurgeDays {
            get {
                return this.activityLogPurgeDaysField;
            }
            set {
                this.activityLogPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivityLogPurgeDaysSpecified {
            get {
                return this.activityLogPurgeDaysFieldSpecified;
            }
            set {
                this.activityLogPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int AutoSavedReportsRetentionHours {
            get {
                return this.autoSavedReportsRetentionHoursField;
            }
            set {
                this.autoSavedReportsRetentionHoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutoSavedReportsRetentionHoursSpecified {
            get {
                return this.autoSavedReportsRetentionHoursFieldSpecified;
            }
            set {
                this.autoSavedReportsRetentionHoursFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int BackupDataPurgeDays {
            get {
                return this.backupDataPurgeDaysField;
            }
            set {
                this.backupDataPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BackupDataPurgeDaysSpecified {
            get {
                return this.backupDataPurgeDaysFieldSpecified;
            }
            set {
                this.backupDataPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool BackupDataPurgeEnabled {
            get {
                return this.backupDataPurgeEnabledField;
            }
            set {
                this.backupDataPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BackupDataPurgeEnabledSpecified {
            get {
                return this.backupDataPurgeEnabledFieldSpecified;
            }
            set {
                this.backupDataPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int SelrifenUserAuditPurgeDays {
            get {
                return this.selrifenUserAuditPurgeDaysField;
            }
            set {
                this.selrifenUserAuditPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelrifenUserAuditPurgeDaysSpecified {
            get {
                return this.selrifenUserAuditPurgeDaysFieldSpecified;
            }
            set {
                this.selrifenUserAuditPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool SelrifenUserAuditPurgeEnabled {
            get {
                return this.selrifenUserAuditPurgeEnabledField;
            }
            set {
                this.selrifenUserAuditPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SelrifenUserAuditPurgeEnabledSpecified {
            get {
                return this.selrifenUserAuditPurgeEnabledFieldSpecified;
            }
            set {
                this.selrifenUserAuditPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int JobLogMessagePurgeDays {
            get {
                return this.jobLogMessagePurgeDaysField;
            }
            set {
                this.jobLogMessagePurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JobLogMessagePurgeDaysSpecified {
            get {
                return this.jobLogMessagePurgeDaysFieldSpecified;
            }
            set {
                this.jobLogMessagePurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool JobLogMessagePurgeEnabled {
            get {
                return this.jobLogMessagePurgeEnabledField;
            }
            set {
                this.jobLogMessagePurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JobLogMessagePurgeEnabledSpecified {
            get {
                return this.jobLogMessagePurgeEnabledFieldSpecified;
            }
            set {
                this.jobLogMessagePurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int MaintenaceWindowHours {
            get {
                return this.maintenaceWindowHoursField;
            }
            set {
                this.maintenaceWindowHoursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaintenaceWindowHoursSpecified {
            get {
                return this.maintenaceWindowHoursFieldSpecified;
            }
            set {
                this.maintenaceWindowHoursFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int MaxRowsToPurge {
            get {
                return this.maxRowsToPurgeField;
            }
            set {
                this.maxRowsToPurgeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxRowsToPurgeSpecified {
            get {
                return this.maxRowsToPurgeFieldSpecified;
            }
            set {
                this.maxRowsToPurgeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int MediaDataPurgeDays {
            get {
                return this.mediaDataPurgeDaysField;
            }
            set {
                this.mediaDataPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MediaDataPurgeDaysSpecified {
            get {
                return this.mediaDataPurgeDaysFieldSpecified;
            }
            set {
                this.mediaDataPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool MediaDataPurgeEnabled {
            get {
                return this.mediaDataPurgeEnabledField;
            }
            set {
                this.mediaDataPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MediaDataPurgeEnabledSpecified {
            get {
                return this.mediaDataPurgeEnabledFieldSpecified;
            }
            set {
                this.mediaDataPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool MonthlySummariesPurgeEnabled {
            get {
                return this.monthlySummariesPurgeEnabledField;
            }
            set {
                this.monthlySummariesPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthlySummariesPurgeEnabledSpecified {
            get {
                return this.monthlySummariesPurgeEnabledFieldSpecified;
            }
            set {
                this.monthlySummariesPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int MonthlySummariesPurgeMonths {
            get {
                return this.monthlySummariesPurgeMonthsField;
            }
            set {
                this.monthlySummariesPurgeMonthsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthlySummariesPurgeMonthsSpecified {
            get {
                return this.monthlySummariesPurgeMonthsFieldSpecified;
            }
            set {
                this.monthlySummariesPurgeMonthsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public int OccupancyDataPurgeDays {
            get {
                return this.occupancyDataPurgeDaysField;
            }
            set {
                this.occupancyDataPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OccupancyDataPurgeDaysSpecified {
            get {
                return this.occupancyDataPurgeDaysFieldSpecified;
            }
            set {
                this.occupancyDataPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool OccupancyDataPurgeEnabled {
            get {
                return this.occupancyDataPurgeEnabledField;
            }
            set {
                this.occupancyDataPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OccupancyDataPurgeEnabledSpecified {
            get {
                return this.occupancyDataPurgeEnabledFieldSpecified;
            }
            set {
                this.occupancyDataPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int OrphanAssetPurgeDays {
            get {
                return this.orphanAssetPurgeDaysField;
            }
            set {
                this.orphanAssetPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrphanAssetPurgeDaysSpecified {
            get {
                return this.orphanAssetPurgeDaysFieldSpecified;
            }
            set {
                this.orphanAssetPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool OrphanAssetPurgeEnabled {
            get {
                return this.orphanAssetPurgeEnabledField;
            }
            set {
                this.orphanAssetPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrphanAssetPurgeEnabledSpecified {
            get {
                return this.orphanAssetPurgeEnabledFieldSpecified;
            }
            set {
                this.orphanAssetPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int OutdatedClientsPurgeDays {
            get {
                return this.outdatedClientsPurgeDaysField;
            }
            set {
                this.outdatedClientsPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutdatedClientsPurgeDaysSpecified {
            get {
                return this.outdatedClientsPurgeDaysFieldSpecified;
            }
            set {
                this.outdatedClientsPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool OutdatedClientsPurgeEnabled {
            get {
                return this.outdatedClientsPurgeEnabledField;
            }
            set {
                this.outdatedClientsPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutdatedClientsPurgeEnabledSpecified {
            get {
                return this.outdatedClientsPurgeEnabledFieldSpecified;
            }
            set {
                this.outdatedClientsPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public int PolicyDataPurgeDays {
            get {
                return this.policyDataPurgeDaysField;
            }
            set {
                this.policyDataPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PolicyDataPurgeDaysSpecified {
            get {
                return this.policyDataPurgeDaysFieldSpecified;
            }
            set {
                this.policyDataPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool PolicyDataPurgeEnabled {
            get {
                return this.policyDataPurgeEnabledField;
            }
            set {
                this.policyDataPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PolicyDataPurgeEnabledSpecified {
            get {
                return this.policyDataPurgeEnabledFieldSpecified;
            }
            set {
                this.policyDataPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public ScheduleGroup PruningSchedule {
            get {
                return this.pruningScheduleField;
            }
            set {
                this.pruningScheduleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool ReportsPruningEnabled {
            get {
                return this.reportsPruningEnabledField;
            }
            set {
                this.reportsPruningEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReportsPruningEnabledSpecified {
            get {
                return this.reportsPruningEnabledFieldSpecified;
            }
            set {
                this.reportsPruningEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public bool RequestsPruningEnabled {
            get {
                return this.requestsPruningEnabledField;
            }
            set {
                this.requestsPruningEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestsPruningEnabledSpecified {
            get {
                return this.requestsPruningEnabledFieldSpecified;
            }
            set {
                this.requestsPruningEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public int RequestsRetentionDays {
            get {
                return this.requestsRetentionDaysField;
            }
            set {
                this.requestsRetentionDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestsRetentionDaysSpecified {
            get {
                return this.requestsRetentionDaysFieldSpecified;
            }
            set {
                this.requestsRetentionDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public int RetentionDays {
            get {
                return this.retentionDaysField;
            }
            set {
                this.retentionDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RetentionDaysSpecified {
            get {
                return this.retentionDaysFieldSpecified;
            }
            set {
                this.retentionDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public int ServerMessagesPurgeDays {
            get {
                return this.serverMessagesPurgeDaysField;
            }
            set {
                this.serverMessagesPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerMessagesPurgeDaysSpecified {
            get {
                return this.serverMessagesPurgeDaysFieldSpecified;
            }
            set {
                this.serverMessagesPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool ServerMessagesPurgeEnabled {
            get {
                return this.serverMessagesPurgeEnabledField;
            }
            set {
                this.serverMessagesPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerMessagesPurgeEnabledSpecified {
            get {
                return this.serverMessagesPurgeEnabledFieldSpecified;
            }
            set {
                this.serverMessagesPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public int SnapshotRetention {
            get {
                return this.snapshotRetentionField;
            }
            set {
                this.snapshotRetentionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SnapshotRetentionSpecified {
            get {
                return this.snapshotRetentionFieldSpecified;
            }
            set {
                this.snapshotRetentionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public int SystemEventsDataPurgeDays {
            get {
                return this.systemEventsDataPurgeDaysField;
            }
            set {
                this.systemEventsDataPurgeDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemEventsDataPurgeDaysSpecified {
            get {
                return this.systemEventsDataPurgeDaysFieldSpecified;
            }
            set {
                this.systemEventsDataPurgeDaysFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public bool SystemEventsDataPurgeEnabled {
            get {
                return this.systemEventsDataPurgeEnabledField;
            }
            set {
                this.systemEventsDataPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemEventsDataPurgeEnabledSpecified {
            get {
                return this.systemEventsDataPurgeEnabledFieldSpecified;
            }
            set {
                this.systemEventsDataPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public bool WeeklySummariesPurgeEnabled {
            get {
                return this.weeklySummariesPurgeEnabledField;
            }
            set {
                this.weeklySummariesPurgeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeeklySummariesPurgeEnabledSpecified {
            get {
                return this.weeklySummariesPurgeEnabledFieldSpecified;
            }
            set {
                this.weeklySummariesPurgeEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public int WeeklySummariesPurgeWeeks {
            get {
                return this.weeklySummariesPurgeWeeksField;
            }
            set {
                this.weeklySummariesPurgeWeeksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeeklySummariesPurgeWeeksSpecified {
            get {
                return this.weeklySummariesPurgeWeeksFieldSpecified;
            }
            set {
                this.weeklySummariesPurgeWeeksFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScheduleGroupForDisplay))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScheduleGroup))]
    public partial class ScheduleGroupView {
        
        private string descriptionField;
        
        private string groupNameField;
        
        private System.Nullable<int> scheduleGroupIdField;
        
        private bool scheduleGroupIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string GroupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<int> ScheduleGroupId {
            get {
                return this.scheduleGroupIdField;
            }
            set {
                this.scheduleGroupIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScheduleGroupIdSpecified {
            get {
                return this.scheduleGroupIdFieldSpecified;
            }
            set {
                this.scheduleGroupIdFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public partial class ScheduleGroup : ScheduleGroupView {
        
        private byte dayOfMonthField;
        
        private bool dayOfMonthFieldSpecified;
        
        private EScheduleFrequency frequencyField;
        
        private bool frequencyFieldSpecified;
        
        private EScheduleGroupHours hourlyField;
        
        private bool hourlyFieldSpecified;
        
        private int intervalField;
        
        private bool intervalFieldSpecified;
        
        private bool isEnabledField;
        
        private bool isEnabledFieldSpecified;
        
        private EScheduleGroupType scheduleTypeField;
        
        private bool scheduleTypeFieldSpecified;
        
        private System.Nullable<System.DateTime> startDateTimeField;
        
        private bool startDateTimeFieldSpecified;
        
        private int startMinuteField;
        
        private bool startMinuteFieldSpecified;
        
        private System.Nullable<int> timezoneIdField;
        
        private bool timezoneIdFieldSpecified;
        
        private EScheduleGroupWeekDays weekDayOfMonthField;
        
        private bool weekDayOfMonthFieldSpecified;
        
        private EScheduleGroupWeekDayWeekOfMonth weekDayWeekOfMonthField;
        
        private bool weekDayWeekOfMonthFieldSpecified;
        
        private EScheduleGroupWeekDays weeklyField;
        
        private bool weeklyFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte DayOfMonth {
            get {
                return this.dayOfMonthField;
            }
            set {
                this.dayOfMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DayOfMonthSpecified {
            get {
                return this.dayOfMonthFieldSpecified;
            }
            set {
                this.dayOfMonthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EScheduleFrequency Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FrequencySpecified {
            get {
                return this.frequencyFieldSpecified;
            }
            set {
                this.frequencyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EScheduleGroupHours Hourly {
            get {
                return this.hourlyField;
            }
            set {
                this.hourlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HourlySpecified {
            get {
                return this.hourlyFieldSpecified;
            }
            set {
                this.hourlyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Interval {
            get {
                return this.intervalField;
            }
            set {
                this.intervalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IntervalSpecified {
            get {
                return this.intervalFieldSpecified;
            }
            set {
                this.intervalFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool IsEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsEnabledSpecified {
            get {
                return this.isEnabledFieldSpecified;
            }
            set {
                this.isEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EScheduleGroupType ScheduleType {
            get {
                return this.scheduleTypeField;
            }
            set {
                this.scheduleTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScheduleTypeSpecified {
            get {
                return this.scheduleTypeFieldSpecified;
            }
            set {
                this.scheduleTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<System.DateTime> StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateTimeSpecified {
            get {
                return this.startDateTimeFieldSpecified;
            }
            set {
                this.startDateTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int StartMinute {
            get {
                return this.startMinuteField;
            }
            set {
                this.startMinuteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartMinuteSpecified {
            get {
                return this.startMinuteFieldSpecified;
            }
            set {
                this.startMinuteFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<int> TimezoneId {
            get {
                return this.timezoneIdField;
            }
            set {
                this.timezoneIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimezoneIdSpecified {
            get {
                return this.timezoneIdFieldSpecified;
            }
            set {
                this.timezoneIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public EScheduleGroupWeekDays WeekDayOfMonth {
            get {
                return this.weekDayOfMonthField;
            }
            set {
                this.weekDayOfMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeekDayOfMonthSpecified {
            get {
                return this.weekDayOfMonthFieldSpecified;
            }
            set {
                this.weekDayOfMonthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public EScheduleGroupWeekDayWeekOfMonth WeekDayWeekOfMonth {
            get {
                return this.weekDayWeekOfMonthField;
            }
            set {
                this.weekDayWeekOfMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeekDayWeekOfMonthSpecified {
            get {
                return this.weekDayWeekOfMonthFieldSpecified;
            }
            set {
                this.weekDayWeekOfMonthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public EScheduleGroupWeekDays Weekly {
            get {
                return this.weeklyField;
            }
            set {
                this.weeklyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeeklySpecified {
            get {
                return this.weeklyFieldSpecified;
            }
            set {
                this.weeklyFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public partial class ScheduleGroupForDisplay : ScheduleGroupView {
        
        private bool isEnabledField;
        
        private bool isEnabledFieldSpecified;
        
        private string timeZoneNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool IsEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsEnabledSpecified {
            get {
                return this.isEnabledFieldSpecified;
            }
            set {
                this.isEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string TimeZoneName {
            get {
                return this.timeZoneNameField;
            }
            set {
                this.timeZoneNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPruningSettings", WrapperNamespace="", IsWrapped=true)]
    public partial class GetPruningSettingsRequest {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPruningSettingsResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class GetPruningSettingsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PruneSettings GetPruningSettingsResult;

        public GetPruningSettingsResponse() {
        }
        
        public GetPruningSettingsResponse(PruneSettings GetPruningSettingsResult) {
            this.GetPruningSettingsResult = GetPruningSettingsResult;
        }
    }
}
