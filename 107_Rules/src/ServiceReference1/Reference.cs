namespace Rules.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RuleZone", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    public class RuleZone : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RuleIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ZoneIDField;
        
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
        public int RuleID {
            get {
                return this.RuleIDField;
            }
            set {
                if ((this.RuleIDField.Equals(value) != true)) {
                    this.RuleIDField = value;
                    this.RaisePropertyChanged("RuleID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZoneID {
            get {
                return this.ZoneIDField;
            }
            set {
                if ((this.ZoneIDField.Equals(value) != true)) {
                    this.ZoneIDField = value;
                    this.RaisePropertyChanged("ZoneID");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryCriteriaItem", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.ReportBaseType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.ReportBaseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.SavedReportRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.SavedReportRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.SavedReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.SavedReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.ReportSet[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.ReportSet))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.CachedReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.CachedReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.CustomReportTypeRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.CustomReportTypeRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.CustomReportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.Report[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rules.ServiceReference1.Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EDBResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EEditState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.ECheckedState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.ESchedulePriority))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EScheduleFrequency))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EScheduleGroupHours))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EScheduleGroupType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EScheduleGroupWeekDays))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EScheduleGroupWeekDayWeekOfMonth))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EStatusCode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.ESchedulingStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.ERole))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EActivityMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneDataContractBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SLAProfile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaProfileRule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaProfileRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaAttemptType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaCalcType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SLAProfile[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Client[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Client))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ClientListSerialized))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CallbackInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CallbackState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportGroups))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, QueryCriteriaItem>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, AssignedItem[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<object, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, int[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZUserEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZRoleEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZRoleEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZReportSetEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZReportSetEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GroupInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GroupInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SQLServerFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UnauthorizedFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SmtpFailedRecipientFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UnsupportedVersionFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(InvalidUIMetadataFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActiveDirectoryServerDownFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActiveDirectoryLogonFailureFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleZone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Owner[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Owner))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TargetWithIgnoreDate[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TargetWithIgnoreDate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TargetRenamingRule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TargetRenamingRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AssignedItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AssignedItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ClientIgnore[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ClientIgnore))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Annotation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Annotation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PriceList[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PriceList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(License[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(License))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleGroup[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZQueryCriteria[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZQueryCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PruneSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroupView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AdminCustomSqlSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataCollectorSettings[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataCollectorSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommandConcurrencySetting[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommandConcurrencySetting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CommandType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardTileInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardTileInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardEmailingSchedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EmailingSchedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EmailingSchedule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dashboard))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LookupItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LookupItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Server[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Server))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerWithScheduleGroupProperties[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerWithScheduleGroupProperties))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ClientView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ClientView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DatabaseOperation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DatabaseOperation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupProduct[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupProduct))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DUS[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DUS))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerSchedule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerSchedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroupView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroupForDisplay[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleGroupForDisplay))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TimeZone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TimeZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardCustomization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardMetadata[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DashboardMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Activity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Activity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Request[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Request))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigTypeCalculation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigTypeCalculation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfig[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Alert[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Alert))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.TimeZoneInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneEntity))]
    public class QueryCriteriaItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] DisplayValuesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsNegatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTextFilterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QualifierField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseCsvField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[] ValuesField;
        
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
        public string[] DisplayValues {
            get {
                return this.DisplayValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayValuesField, value) != true)) {
                    this.DisplayValuesField = value;
                    this.RaisePropertyChanged("DisplayValues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNegated {
            get {
                return this.IsNegatedField;
            }
            set {
                if ((this.IsNegatedField.Equals(value) != true)) {
                    this.IsNegatedField = value;
                    this.RaisePropertyChanged("IsNegated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTextFilter {
            get {
                return this.IsTextFilterField;
            }
            set {
                if ((this.IsTextFilterField.Equals(value) != true)) {
                    this.IsTextFilterField = value;
                    this.RaisePropertyChanged("IsTextFilter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Qualifier {
            get {
                return this.QualifierField;
            }
            set {
                if ((object.ReferenceEquals(this.QualifierField, value) != true)) {
                    this.QualifierField = value;
                    this.RaisePropertyChanged("Qualifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseCsv {
            get {
                return this.UseCsvField;
            }
            set {
                if ((this.UseCsvField.Equals(value) != true)) {
                    this.UseCsvField = value;
                    this.RaisePropertyChanged("UseCsv");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[] Values {
            get {
                return this.ValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.ValuesField, value) != true)) {
                    this.ValuesField = value;
                    this.RaisePropertyChanged("Values");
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
