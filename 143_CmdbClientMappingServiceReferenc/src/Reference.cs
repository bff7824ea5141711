namespace CmdbClientMapping.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryCriteriaItem", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, EDBResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<int, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EDBResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ESocksServerAuthenticationType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ESocksServerDnsResolutionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ESocksServerKerberosProtectionLevel))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ESocksServerType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ERunMetricsResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EEditState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ECheckedState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ESchedulePriority))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EScheduleFrequency))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EScheduleGroupHours))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EScheduleGroupType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EScheduleGroupWeekDays))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EScheduleGroupWeekDayWeekOfMonth))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EAltaVexExportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EStatusCode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ESchedulingStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ERole))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EActivityMessageType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AwsMeteringStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.MarshalByRefObject))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.TimeZoneInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, QueryCriteriaItem>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, AssignedItem[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(long[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, EDBResult>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<object, object>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, int[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.IO.MemoryStream))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.IO.Stream))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CmdbPartialClient[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CmdbPartialClient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SelrifenPartialClient[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SelrifenPartialClient))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SNOWInstanceApiConnection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SNOWInstanceApiConnection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TypeIntegrationTicketingSystem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TypeIntegrationTicketingSystem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SnowIncidentCustomField[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SnowIncidentCustomField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SNOWTableFieldLabelName[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SNOWTableFieldLabelName))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SocksServer))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SocksServer[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SocksRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SocksRuleGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SocksRuleGroup[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Rule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleGroup[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZQueryCriteria[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZQueryCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleZone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RuleZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Owner[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Owner))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Dashboard))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LookupItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LookupItem))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfig[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Alert[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Alert))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Server[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Server))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerWithScheduleGroupProperties[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerWithScheduleGroupProperties))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(serverPolicyPair[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(serverPolicyPair))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerView[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerView))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerGroup[]))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigTypeCalculation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertConfigTypeCalculation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertOutcomeType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AlertOutcomeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UnauthorizedFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SQLServerFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SmtpFailedRecipientFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(InvalidUIMetadataFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UnsupportedVersionFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActiveDirectoryLogonFailureFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActiveDirectoryServerDownFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ColumnInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ColumnInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PauseResumeScheduleResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZUserEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZRoleEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZRoleEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZReportSetEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZReportSetEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GroupInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GroupInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomReportTypeRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomReportTypeRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomReportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Report[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Report))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportBaseType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportBaseType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavedReportRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavedReportRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavedReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavedReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportSet[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportSet))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CachedReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CachedReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SharedReportRaw[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SharedReportRaw))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CallbackInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CallbackState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZoneDataContractBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zone[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SLAProfile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaProfileRule[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaProfileRule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaAttemptType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SlaCalcType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SLAProfile[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Client[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Client))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ClientListSerialized))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReportGroups))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UserInfo))]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AssignedItem", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class AssignedItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ParentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ECheckedState checkedStateField;
        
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
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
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
        public System.Nullable<int> ParentId {
            get {
                return this.ParentIdField;
            }
            set {
                if ((this.ParentIdField.Equals(value) != true)) {
                    this.ParentIdField = value;
                    this.RaisePropertyChanged("ParentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ECheckedState checkedState {
            get {
                return this.checkedStateField;
            }
            set {
                if ((this.checkedStateField.Equals(value) != true)) {
                    this.checkedStateField = value;
                    this.RaisePropertyChanged("checkedState");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SocksServer", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public class SocksServer : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ESocksServerAuthenticationType AuthenticationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ESocksServerDnsResolutionType DnsResolutionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid GuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ESocksServerKerberosProtectionLevel KerberosProtectionLevelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ESocksServerType TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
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
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ESocksServerAuthenticationType AuthenticationType {
            get {
                return this.AuthenticationTypeField;
            }
            set {
                if ((this.AuthenticationTypeField.Equals(value) != true)) {
                    this.AuthenticationTypeField = value;
                    this.RaisePropertyChanged("AuthenticationType");
                }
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
        public ESocksServerDnsResolutionType DnsResolutionType {
            get {
                return this.DnsResolutionTypeField;
            }
            set {
                if ((this.DnsResolutionTypeField.Equals(value) != true)) {
                    this.DnsResolutionTypeField = value;
                    this.RaisePropertyChanged("DnsResolutionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Guid {
            get {
                return this.GuidField;
            }
            set {
                if ((this.GuidField.Equals(value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ESocksServerKerberosProtectionLevel KerberosProtectionLevel {
            get {
                return this.KerberosProtectionLevelField;
            }
            set {
                if ((this.KerberosProtectionLevelField.Equals(value) != true)) {
                    this.KerberosProtectionLevelField = value;
                    this.RaisePropertyChanged("KerberosProtectionLevel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ESocksServerType Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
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
