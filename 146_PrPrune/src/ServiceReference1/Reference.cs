namespace PrPrune.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RuleZone", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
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
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryCriteriaItem", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CustomReportTypeRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CustomReportTypeRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CustomReportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Report[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ReportBaseType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ReportBaseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SavedReportRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SavedReportRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SavedReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SavedReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ReportSet[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ReportSet))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CachedReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CachedReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, Common.Enums.EDBResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EDBResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.ECheckedState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Common.Enums.EEditState))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Client[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Client))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ClientListSerialized))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CallbackInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CallbackState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZoneType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZoneType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZoneDataContractBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Zone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Zone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SLAProfile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SlaProfileRule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SlaProfileRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SlaAttemptType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SlaCalcType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SLAProfile[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ReportData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ReportGroups))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.UserInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.UserInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, PrPrune.ServiceReference1.QueryCriteriaItem>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, PrPrune.ServiceReference1.AssignedItem[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, Common.Enums.EDBResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<object, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, int[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZUserEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZRoleEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZRoleEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZReportSetEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZReportSetEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.UserEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.UserEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.GroupInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.GroupInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.RuleZone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.RuleZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Owner[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Owner))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AssignedItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AssignedItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ClientIgnore[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ClientIgnore))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Annotation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Annotation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.PriceList[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.PriceList))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.License[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.License))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Rule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Rule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.RuleGroup[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.RuleGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZQueryCriteria[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZQueryCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardTileInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardTileInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.QueryCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardEmailingSchedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.EmailingSchedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.EmailingSchedule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Dashboard))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.LookupItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.LookupItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.TargetWithIgnoreDate[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.TargetWithIgnoreDate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.TargetRenamingRule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.TargetRenamingRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AlertConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AlertConfigType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AlertConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AlertConfigTypeCalculation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AlertConfigTypeCalculation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AlertConfig[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Alert[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Alert))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.PruneSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ScheduleGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ScheduleGroupView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.AdminCustomSqlSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DataCollectorSettings[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DataCollectorSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CommandConcurrencySetting[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CommandConcurrencySetting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.CommandType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SlaSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Server[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Server))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ServerWithScheduleGroupProperties[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ServerWithScheduleGroupProperties))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ServerView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ServerView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ClientView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ClientView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DatabaseOperation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DatabaseOperation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.BackupProduct[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.BackupProduct))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DUS[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DUS))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ServerSchedule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ServerSchedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ScheduleGroupView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ScheduleGroupForDisplay[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ScheduleGroupForDisplay))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.TimeZone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.TimeZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardCustomization))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardMetadata[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.DashboardMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Activity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Activity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Request[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.Request))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SQLServerFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.UnauthorizedFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.SmtpFailedRecipientFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.InvalidUIMetadataFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.UnsupportedVersionFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ActiveDirectoryServerDownFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ActiveDirectoryLogonFailureFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.TimeZoneInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZoneEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrPrune.ServiceReference1.ZoneEntity))]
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
