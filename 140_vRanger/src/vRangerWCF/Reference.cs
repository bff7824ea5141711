namespace vRanger.vRangerWCF {
    #pragma warning disable 1591

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Schedule", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.JobService.S" +
        "cheduling", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class Schedule : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DayOfMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.DaysOfWeek ExecutionDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.FirstDayOfWeekSetting FirstDayOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.RecurrenceType FrequencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalDayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalHourField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalMinuteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MonthOfYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime NextRecurrenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NextRecurrenceDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.DaysOfMonth OccurrenceOfDayInMonthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RangeEndDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ScheduleRangeLimitType RangeLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RangeMaxOccurrencesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RangeStartDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ScheduleType TypeOfScheduleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DayOfMonth {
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
        public vRanger.vRangerWCF.DaysOfWeek ExecutionDays {
            get {
                return this.ExecutionDaysField;
            }
            set {
                if ((this.ExecutionDaysField.Equals(value) != true)) {
                    this.ExecutionDaysField = value;
                    this.RaisePropertyChanged("ExecutionDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.FirstDayOfWeekSetting FirstDayOfWeek {
            get {
                return this.FirstDayOfWeekField;
            }
            set {
                if ((this.FirstDayOfWeekField.Equals(value) != true)) {
                    this.FirstDayOfWeekField = value;
                    this.RaisePropertyChanged("FirstDayOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.RecurrenceType Frequency {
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
        public int IntervalDay {
            get {
                return this.IntervalDayField;
            }
            set {
                if ((this.IntervalDayField.Equals(value) != true)) {
                    this.IntervalDayField = value;
                    this.RaisePropertyChanged("IntervalDay");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IntervalHour {
            get {
                return this.IntervalHourField;
            }
            set {
                if ((this.IntervalHourField.Equals(value) != true)) {
                    this.IntervalHourField = value;
                    this.RaisePropertyChanged("IntervalHour");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IntervalMinute {
            get {
                return this.IntervalMinuteField;
            }
            set {
                if ((this.IntervalMinuteField.Equals(value) != true)) {
                    this.IntervalMinuteField = value;
                    this.RaisePropertyChanged("IntervalMinute");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MonthOfYear {
            get {
                return this.MonthOfYearField;
            }
            set {
                if ((this.MonthOfYearField.Equals(value) != true)) {
                    this.MonthOfYearField = value;
                    this.RaisePropertyChanged("MonthOfYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime NextRecurrence {
            get {
                return this.NextRecurrenceField;
            }
            set {
                if ((this.NextRecurrenceField.Equals(value) != true)) {
                    this.NextRecurrenceField = value;
                    this.RaisePropertyChanged("NextRecurrence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NextRecurrenceDescription {
            get {
                return this.NextRecurrenceDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.NextRecurrenceDescriptionField, value) != true)) {
                    this.NextRecurrenceDescriptionField = value;
                    this.RaisePropertyChanged("NextRecurrenceDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.DaysOfMonth OccurrenceOfDayInMonth {
            get {
                return this.OccurrenceOfDayInMonthField;
            }
            set {
                if ((this.OccurrenceOfDayInMonthField.Equals(value) != true)) {
                    this.OccurrenceOfDayInMonthField = value;
                    this.RaisePropertyChanged("OccurrenceOfDayInMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RangeEndDate {
            get {
                return this.RangeEndDateField;
            }
            set {
                if ((this.RangeEndDateField.Equals(value) != true)) {
                    this.RangeEndDateField = value;
                    this.RaisePropertyChanged("RangeEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.ScheduleRangeLimitType RangeLimit {
            get {
                return this.RangeLimitField;
            }
            set {
                if ((this.RangeLimitField.Equals(value) != true)) {
                    this.RangeLimitField = value;
                    this.RaisePropertyChanged("RangeLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RangeMaxOccurrences {
            get {
                return this.RangeMaxOccurrencesField;
            }
            set {
                if ((this.RangeMaxOccurrencesField.Equals(value) != true)) {
                    this.RangeMaxOccurrencesField = value;
                    this.RaisePropertyChanged("RangeMaxOccurrences");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RangeStartDate {
            get {
                return this.RangeStartDateField;
            }
            set {
                if ((this.RangeStartDateField.Equals(value) != true)) {
                    this.RangeStartDateField = value;
                    this.RaisePropertyChanged("RangeStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                if ((this.StartTimeField.Equals(value) != true)) {
                    this.StartTimeField = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.ScheduleType TypeOfSchedule {
            get {
                return this.TypeOfScheduleField;
            }
            set {
                if ((this.TypeOfScheduleField.Equals(value) != true)) {
                    this.TypeOfScheduleField = value;
                    this.RaisePropertyChanged("TypeOfSchedule");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CatalogSearch", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Catalog" +
        "Service", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class CatalogSearch : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid CatalogIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MachineField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MatchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.CatalogMatchType MatchTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ModifiedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RepoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SizeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid CatalogId {
            get {
                return this.CatalogIdField;
            }
            set {
                if ((this.CatalogIdField.Equals(value) != true)) {
                    this.CatalogIdField = value;
                    this.RaisePropertyChanged("CatalogId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Location {
            get {
                return this.LocationField;
            }
            set {
                if ((object.ReferenceEquals(this.LocationField, value) != true)) {
                    this.LocationField = value;
                    this.RaisePropertyChanged("Location");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Machine {
            get {
                return this.MachineField;
            }
            set {
                if ((object.ReferenceEquals(this.MachineField, value) != true)) {
                    this.MachineField = value;
                    this.RaisePropertyChanged("Machine");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Match {
            get {
                return this.MatchField;
            }
            set {
                if ((object.ReferenceEquals(this.MatchField, value) != true)) {
                    this.MatchField = value;
                    this.RaisePropertyChanged("Match");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.CatalogMatchType MatchType {
            get {
                return this.MatchTypeField;
            }
            set {
                if ((this.MatchTypeField.Equals(value) != true)) {
                    this.MatchTypeField = value;
                    this.RaisePropertyChanged("MatchType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Modified {
            get {
                return this.ModifiedField;
            }
            set {
                if ((this.ModifiedField.Equals(value) != true)) {
                    this.ModifiedField = value;
                    this.RaisePropertyChanged("Modified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Repo {
            get {
                return this.RepoField;
            }
            set {
                if ((object.ReferenceEquals(this.RepoField, value) != true)) {
                    this.RepoField = value;
                    this.RaisePropertyChanged("Repo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Size {
            get {
                return this.SizeField;
            }
            set {
                if ((object.ReferenceEquals(this.SizeField, value) != true)) {
                    this.SizeField = value;
                    this.RaisePropertyChanged("Size");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsBase", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Commo" +
        "n", IsReference=true)]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsLinuxFLR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsLicense))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsTimeout))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsCatalog))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsGeneral))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(vRanger.vRangerWCF.ConfigOptionsEmail))]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsBase : Descriptor {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private vRanger.vRangerWCF.ConfigOptionsTypes ConfigOptionsTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public vRanger.vRangerWCF.ConfigOptionsTypes ConfigOptionsType {
            get {
                return this.ConfigOptionsTypeField;
            }
            set {
                if ((this.ConfigOptionsTypeField.Equals(value) != true)) {
                    this.ConfigOptionsTypeField = value;
                    this.RaisePropertyChanged("ConfigOptionsType");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Network", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Common", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class Network : Virtualization {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AccessibleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Accessible {
            get {
                return this.AccessibleField;
            }
            set {
                if ((this.AccessibleField.Equals(value) != true)) {
                    this.AccessibleField = value;
                    this.RaisePropertyChanged("Accessible");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Snapshot", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Commo" +
        "n", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class Snapshot : Virtualization {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Snapshot[] ChildrenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool QuiescedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualMachineVirtualizationObjectRefIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Snapshot[] Children {
            get {
                return this.ChildrenField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildrenField, value) != true)) {
                    this.ChildrenField = value;
                    this.RaisePropertyChanged("Children");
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
        public bool Quiesced {
            get {
                return this.QuiescedField;
            }
            set {
                if ((this.QuiescedField.Equals(value) != true)) {
                    this.QuiescedField = value;
                    this.RaisePropertyChanged("Quiesced");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualMachineVirtualizationObjectRefID {
            get {
                return this.VirtualMachineVirtualizationObjectRefIDField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineVirtualizationObjectRefIDField, value) != true)) {
                    this.VirtualMachineVirtualizationObjectRefIDField = value;
                    this.RaisePropertyChanged("VirtualMachineVirtualizationObjectRefID");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsLinuxFLR", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsLinuxFLR : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HostNameOrIPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HostNameOrIP {
            get {
                return this.HostNameOrIPField;
            }
            set {
                if ((object.ReferenceEquals(this.HostNameOrIPField, value) != true)) {
                    this.HostNameOrIPField = value;
                    this.RaisePropertyChanged("HostNameOrIP");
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
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsLicense", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsLicense : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberCPUSocketsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberLicensesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberLicensesAvailableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberCPUSockets {
            get {
                return this.NumberCPUSocketsField;
            }
            set {
                if ((this.NumberCPUSocketsField.Equals(value) != true)) {
                    this.NumberCPUSocketsField = value;
                    this.RaisePropertyChanged("NumberCPUSockets");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberLicenses {
            get {
                return this.NumberLicensesField;
            }
            set {
                if ((this.NumberLicensesField.Equals(value) != true)) {
                    this.NumberLicensesField = value;
                    this.RaisePropertyChanged("NumberLicenses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberLicensesAvailable {
            get {
                return this.NumberLicensesAvailableField;
            }
            set {
                if ((this.NumberLicensesAvailableField.Equals(value) != true)) {
                    this.NumberLicensesAvailableField = value;
                    this.RaisePropertyChanged("NumberLicensesAvailable");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsResources", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Com" +
        "mon", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsResources : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberTasksHostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberTasksLUNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberTasksLocalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberTasksRepositoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberTasksVRangerField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksHost {
            get {
                return this.NumberTasksHostField;
            }
            set {
                if ((this.NumberTasksHostField.Equals(value) != true)) {
                    this.NumberTasksHostField = value;
                    this.RaisePropertyChanged("NumberTasksHost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksLUN {
            get {
                return this.NumberTasksLUNField;
            }
            set {
                if ((this.NumberTasksLUNField.Equals(value) != true)) {
                    this.NumberTasksLUNField = value;
                    this.RaisePropertyChanged("NumberTasksLUN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksLocal {
            get {
                return this.NumberTasksLocalField;
            }
            set {
                if ((this.NumberTasksLocalField.Equals(value) != true)) {
                    this.NumberTasksLocalField = value;
                    this.RaisePropertyChanged("NumberTasksLocal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksRepository {
            get {
                return this.NumberTasksRepositoryField;
            }
            set {
                if ((this.NumberTasksRepositoryField.Equals(value) != true)) {
                    this.NumberTasksRepositoryField = value;
                    this.RaisePropertyChanged("NumberTasksRepository");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksVRanger {
            get {
                return this.NumberTasksVRangerField;
            }
            set {
                if ((this.NumberTasksVRangerField.Equals(value) != true)) {
                    this.NumberTasksVRangerField = value;
                    this.RaisePropertyChanged("NumberTasksVRanger");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsTimeout", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsTimeout : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TaskTimeoutField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TaskTimeout {
            get {
                return this.TaskTimeoutField;
            }
            set {
                if ((this.TaskTimeoutField.Equals(value) != true)) {
                    this.TaskTimeoutField = value;
                    this.RaisePropertyChanged("TaskTimeout");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsCatalog", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsCatalog : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CatalogEnabledField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CatalogEnabled {
            get {
                return this.CatalogEnabledField;
            }
            set {
                if ((this.CatalogEnabledField.Equals(value) != true)) {
                    this.CatalogEnabledField = value;
                    this.RaisePropertyChanged("CatalogEnabled");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsDatabase", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsDatabase : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Server {
            get {
                return this.ServerField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerField, value) != true)) {
                    this.ServerField = value;
                    this.RaisePropertyChanged("Server");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string User {
            get {
                return this.UserField;
            }
            set {
                if ((object.ReferenceEquals(this.UserField, value) != true)) {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsGeneral", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Com" +
        "mon", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsGeneral : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FirstTimeRunField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MinimumSpaceHostField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FirstTimeRun {
            get {
                return this.FirstTimeRunField;
            }
            set {
                if ((this.FirstTimeRunField.Equals(value) != true)) {
                    this.FirstTimeRunField = value;
                    this.RaisePropertyChanged("FirstTimeRun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinimumSpaceHost {
            get {
                return this.MinimumSpaceHostField;
            }
            set {
                if ((this.MinimumSpaceHostField.Equals(value) != true)) {
                    this.MinimumSpaceHostField = value;
                    this.RaisePropertyChanged("MinimumSpaceHost");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsEmail", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class ConfigOptionsEmail : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FromEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SMTPServerField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FromEmail {
            get {
                return this.FromEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.FromEmailField, value) != true)) {
                    this.FromEmailField = value;
                    this.RaisePropertyChanged("FromEmail");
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
        public string SMTPServer {
            get {
                return this.SMTPServerField;
            }
            set {
                if ((object.ReferenceEquals(this.SMTPServerField, value) != true)) {
                    this.SMTPServerField = value;
                    this.RaisePropertyChanged("SMTPServer");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConfig", Namespace="http://schemas.datacontract.org/2004/07/vRanger.API.Services.Comm" +
        "on", IsReference=true)]
    [System.SerializableAttribute()]
    public partial class VirtualMachineConfig : Virtualization {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GuestFullNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastModifiedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfCpusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualMachineIdentifierField;
        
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
        public string GuestFullName {
            get {
                return this.GuestFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.GuestFullNameField, value) != true)) {
                    this.GuestFullNameField = value;
                    this.RaisePropertyChanged("GuestFullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTemplate {
            get {
                return this.IsTemplateField;
            }
            set {
                if ((this.IsTemplateField.Equals(value) != true)) {
                    this.IsTemplateField = value;
                    this.RaisePropertyChanged("IsTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModified {
            get {
                return this.LastModifiedField;
            }
            set {
                if ((this.LastModifiedField.Equals(value) != true)) {
                    this.LastModifiedField = value;
                    this.RaisePropertyChanged("LastModified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfCpus {
            get {
                return this.NumberOfCpusField;
            }
            set {
                if ((this.NumberOfCpusField.Equals(value) != true)) {
                    this.NumberOfCpusField = value;
                    this.RaisePropertyChanged("NumberOfCpus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualMachineIdentifier {
            get {
                return this.VirtualMachineIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineIdentifierField, value) != true)) {
                    this.VirtualMachineIdentifierField = value;
                    this.RaisePropertyChanged("VirtualMachineIdentifier");
                }
            }
        }
    }
    #pragma warning restore 1591
}
