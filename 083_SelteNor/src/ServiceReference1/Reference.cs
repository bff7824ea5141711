namespace SelteNor.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SavedReport", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class SavedReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccessSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsScheduleEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ScheduleGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Common.Enums.ESchedulePriority SchedulePriorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annotationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int associatedAlertsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int commandobject_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, SelteNor.ServiceReference1.QueryCriteriaItem> criteriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportcreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportupdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string email_addressesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool includeCriteriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> isAutosavedReportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isDashboardField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isGlobalDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isHiddenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isPrivateDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid reportderivedtype_guidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int reportderivedtype_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int reportqualifiertype_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_date_range_typeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime savedreport_end_datetimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid savedreport_guidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int savedreport_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime savedreport_start_datetimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_user_sqlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int timezone_idField;
        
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
        public int AccessSettings {
            get {
                return this.AccessSettingsField;
            }
            set {
                if ((this.AccessSettingsField.Equals(value) != true)) {
                    this.AccessSettingsField = value;
                    this.RaisePropertyChanged("AccessSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsScheduleEnabled {
            get {
                return this.IsScheduleEnabledField;
            }
            set {
                if ((this.IsScheduleEnabledField.Equals(value) != true)) {
                    this.IsScheduleEnabledField = value;
                    this.RaisePropertyChanged("IsScheduleEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ScheduleGroupId {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Common.Enums.ESchedulePriority SchedulePriority {
            get {
                return this.SchedulePriorityField;
            }
            set {
                if ((this.SchedulePriorityField.Equals(value) != true)) {
                    this.SchedulePriorityField = value;
                    this.RaisePropertyChanged("SchedulePriority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string annotation {
            get {
                return this.annotationField;
            }
            set {
                if ((object.ReferenceEquals(this.annotationField, value) != true)) {
                    this.annotationField = value;
                    this.RaisePropertyChanged("annotation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int associatedAlerts {
            get {
                return this.associatedAlertsField;
            }
            set {
                if ((this.associatedAlertsField.Equals(value) != true)) {
                    this.associatedAlertsField = value;
                    this.RaisePropertyChanged("associatedAlerts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int commandobject_id {
            get {
                return this.commandobject_idField;
            }
            set {
                if ((this.commandobject_idField.Equals(value) != true)) {
                    this.commandobject_idField = value;
                    this.RaisePropertyChanged("commandobject_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, SelteNor.ServiceReference1.QueryCriteriaItem> criteria {
            get {
                return this.criteriaField;
            }
            set {
                if ((object.ReferenceEquals(this.criteriaField, value) != true)) {
                    this.criteriaField = value;
                    this.RaisePropertyChanged("criteria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime datereportcreated {
            get {
                return this.datereportcreatedField;
            }
            set {
                if ((this.datereportcreatedField.Equals(value) != true)) {
                    this.datereportcreatedField = value;
                    this.RaisePropertyChanged("datereportcreated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime datereportupdated {
            get {
                return this.datereportupdatedField;
            }
            set {
                if ((this.datereportupdatedField.Equals(value) != true)) {
                    this.datereportupdatedField = value;
                    this.RaisePropertyChanged("datereportupdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string email_addresses {
            get {
                return this.email_addressesField;
            }
            set {
                if ((object.ReferenceEquals(this.email_addressesField, value) != true)) {
                    this.email_addressesField = value;
                    this.RaisePropertyChanged("email_addresses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool includeCriteria {
            get {
                return this.includeCriteriaField;
            }
            set {
                if ((this.includeCriteriaField.Equals(value) != true)) {
                    this.includeCriteriaField = value;
                    this.RaisePropertyChanged("includeCriteria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> isAutosavedReport {
            get {
                return this.isAutosavedReportField;
            }
            set {
                if ((this.isAutosavedReportField.Equals(value) != true)) {
                    this.isAutosavedReportField = value;
                    this.RaisePropertyChanged("isAutosavedReport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isDashboard {
            get {
                return this.isDashboardField;
            }
            set {
                if ((this.isDashboardField.Equals(value) != true)) {
                    this.isDashboardField = value;
                    this.RaisePropertyChanged("isDashboard");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isGlobalDefault {
            get {
                return this.isGlobalDefaultField;
            }
            set {
                if ((this.isGlobalDefaultField.Equals(value) != true)) {
                    this.isGlobalDefaultField = value;
                    this.RaisePropertyChanged("isGlobalDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isHidden {
            get {
                return this.isHiddenField;
            }
            set {
                if ((this.isHiddenField.Equals(value) != true)) {
                    this.isHiddenField = value;
                    this.RaisePropertyChanged("isHidden");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isPrivateDefault {
            get {
                return this.isPrivateDefaultField;
            }
            set {
                if ((this.isPrivateDefaultField.Equals(value) != true)) {
                    this.isPrivateDefaultField = value;
                    this.RaisePropertyChanged("isPrivateDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isTemplate {
            get {
                return this.isTemplateField;
            }
            set {
                if ((this.isTemplateField.Equals(value) != true)) {
                    this.isTemplateField = value;
                    this.RaisePropertyChanged("isTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid reportderivedtype_guid {
            get {
                return this.reportderivedtype_guidField;
            }
            set {
                if ((this.reportderivedtype_guidField.Equals(value) != true)) {
                    this.reportderivedtype_guidField = value;
                    this.RaisePropertyChanged("reportderivedtype_guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int reportderivedtype_id {
            get {
                return this.reportderivedtype_idField;
            }
            set {
                if ((this.reportderivedtype_idField.Equals(value) != true)) {
                    this.reportderivedtype_idField = value;
                    this.RaisePropertyChanged("reportderivedtype_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int reportqualifiertype_id {
            get {
                return this.reportqualifiertype_idField;
            }
            set {
                if ((this.reportqualifiertype_idField.Equals(value) != true)) {
                    this.reportqualifiertype_idField = value;
                    this.RaisePropertyChanged("reportqualifiertype_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_date_range_type {
            get {
                return this.savedreport_date_range_typeField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_date_range_typeField, value) != true)) {
                    this.savedreport_date_range_typeField = value;
                    this.RaisePropertyChanged("savedreport_date_range_type");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_description {
            get {
                return this.savedreport_descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_descriptionField, value) != true)) {
                    this.savedreport_descriptionField = value;
                    this.RaisePropertyChanged("savedreport_description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime savedreport_end_datetime {
            get {
                return this.savedreport_end_datetimeField;
            }
            set {
                if ((this.savedreport_end_datetimeField.Equals(value) != true)) {
                    this.savedreport_end_datetimeField = value;
                    this.RaisePropertyChanged("savedreport_end_datetime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid savedreport_guid {
            get {
                return this.savedreport_guidField;
            }
            set {
                if ((this.savedreport_guidField.Equals(value) != true)) {
                    this.savedreport_guidField = value;
                    this.RaisePropertyChanged("savedreport_guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int savedreport_id {
            get {
                return this.savedreport_idField;
            }
            set {
                if ((this.savedreport_idField.Equals(value) != true)) {
                    this.savedreport_idField = value;
                    this.RaisePropertyChanged("savedreport_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_name {
            get {
                return this.savedreport_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_nameField, value) != true)) {
                    this.savedreport_nameField = value;
                    this.RaisePropertyChanged("savedreport_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime savedreport_start_datetime {
            get {
                return this.savedreport_start_datetimeField;
            }
            set {
                if ((this.savedreport_start_datetimeField.Equals(value) != true)) {
                    this.savedreport_start_datetimeField = value;
                    this.RaisePropertyChanged("savedreport_start_datetime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_user_sql {
            get {
                return this.savedreport_user_sqlField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_user_sqlField, value) != true)) {
                    this.savedreport_user_sqlField = value;
                    this.RaisePropertyChanged("savedreport_user_sql");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int timezone_id {
            get {
                return this.timezone_idField;
            }
            set {
                if ((this.timezone_idField.Equals(value) != true)) {
                    this.timezone_idField = value;
                    this.RaisePropertyChanged("timezone_id");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SavedReportRaw", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class SavedReportRaw : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int access_settingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int associated_alertsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int commandobject_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportcreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportupdatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> isAutosavedReportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool is_global_defaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool is_hiddenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool is_private_defaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool is_templateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid reportderivedtype_guidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int reportderivedtype_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reportdisplaytypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int reportqualifiertype_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_descriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid savedreport_guidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int savedreport_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_xmlField;
        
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
        public int access_settings {
            get {
                return this.access_settingsField;
            }
            set {
                if ((this.access_settingsField.Equals(value) != true)) {
                    this.access_settingsField = value;
                    this.RaisePropertyChanged("access_settings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int associated_alerts {
            get {
                return this.associated_alertsField;
            }
            set {
                if ((this.associated_alertsField.Equals(value) != true)) {
                    this.associated_alertsField = value;
                    this.RaisePropertyChanged("associated_alerts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int commandobject_id {
            get {
                return this.commandobject_idField;
            }
            set {
                if ((this.commandobject_idField.Equals(value) != true)) {
                    this.commandobject_idField = value;
                    this.RaisePropertyChanged("commandobject_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime datereportcreated {
            get {
                return this.datereportcreatedField;
            }
            set {
                if ((this.datereportcreatedField.Equals(value) != true)) {
                    this.datereportcreatedField = value;
                    this.RaisePropertyChanged("datereportcreated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime datereportupdated {
            get {
                return this.datereportupdatedField;
            }
            set {
                if ((this.datereportupdatedField.Equals(value) != true)) {
                    this.datereportupdatedField = value;
                    this.RaisePropertyChanged("datereportupdated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> isAutosavedReport {
            get {
                return this.isAutosavedReportField;
            }
            set {
                if ((this.isAutosavedReportField.Equals(value) != true)) {
                    this.isAutosavedReportField = value;
                    this.RaisePropertyChanged("isAutosavedReport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool is_global_default {
            get {
                return this.is_global_defaultField;
            }
            set {
                if ((this.is_global_defaultField.Equals(value) != true)) {
                    this.is_global_defaultField = value;
                    this.RaisePropertyChanged("is_global_default");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool is_hidden {
            get {
                return this.is_hiddenField;
            }
            set {
                if ((this.is_hiddenField.Equals(value) != true)) {
                    this.is_hiddenField = value;
                    this.RaisePropertyChanged("is_hidden");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool is_private_default {
            get {
                return this.is_private_defaultField;
            }
            set {
                if ((this.is_private_defaultField.Equals(value) != true)) {
                    this.is_private_defaultField = value;
                    this.RaisePropertyChanged("is_private_default");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool is_template {
            get {
                return this.is_templateField;
            }
            set {
                if ((this.is_templateField.Equals(value) != true)) {
                    this.is_templateField = value;
                    this.RaisePropertyChanged("is_template");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid reportderivedtype_guid {
            get {
                return this.reportderivedtype_guidField;
            }
            set {
                if ((this.reportderivedtype_guidField.Equals(value) != true)) {
                    this.reportderivedtype_guidField = value;
                    this.RaisePropertyChanged("reportderivedtype_guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int reportderivedtype_id {
            get {
                return this.reportderivedtype_idField;
            }
            set {
                if ((this.reportderivedtype_idField.Equals(value) != true)) {
                    this.reportderivedtype_idField = value;
                    this.RaisePropertyChanged("reportderivedtype_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reportdisplaytype {
            get {
                return this.reportdisplaytypeField;
            }
            set {
                if ((object.ReferenceEquals(this.reportdisplaytypeField, value) != true)) {
                    this.reportdisplaytypeField = value;
                    this.RaisePropertyChanged("reportdisplaytype");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int reportqualifiertype_id {
            get {
                return this.reportqualifiertype_idField;
            }
            set {
                if ((this.reportqualifiertype_idField.Equals(value) != true)) {
                    this.reportqualifiertype_idField = value;
                    this.RaisePropertyChanged("reportqualifiertype_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_description {
            get {
                return this.savedreport_descriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_descriptionField, value) != true)) {
                    this.savedreport_descriptionField = value;
                    this.RaisePropertyChanged("savedreport_description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid savedreport_guid {
            get {
                return this.savedreport_guidField;
            }
            set {
                if ((this.savedreport_guidField.Equals(value) != true)) {
                    this.savedreport_guidField = value;
                    this.RaisePropertyChanged("savedreport_guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int savedreport_id {
            get {
                return this.savedreport_idField;
            }
            set {
                if ((this.savedreport_idField.Equals(value) != true)) {
                    this.savedreport_idField = value;
                    this.RaisePropertyChanged("savedreport_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_name {
            get {
                return this.savedreport_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_nameField, value) != true)) {
                    this.savedreport_nameField = value;
                    this.RaisePropertyChanged("savedreport_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string savedreport_xml {
            get {
                return this.savedreport_xmlField;
            }
            set {
                if ((object.ReferenceEquals(this.savedreport_xmlField, value) != true)) {
                    this.savedreport_xmlField = value;
                    this.RaisePropertyChanged("savedreport_xml");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportSet", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class ReportSet : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TagField;
        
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
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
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
        public string Tag {
            get {
                return this.TagField;
            }
            set {
                if ((object.ReferenceEquals(this.TagField, value) != true)) {
                    this.TagField = value;
                    this.RaisePropertyChanged("Tag");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CachedReport", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class CachedReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime cache_dateutcField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cache_filenameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cache_fullpathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string reportderivedtype_guidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int savedreport_idField;
        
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
        public System.DateTime cache_dateutc {
            get {
                return this.cache_dateutcField;
            }
            set {
                if ((this.cache_dateutcField.Equals(value) != true)) {
                    this.cache_dateutcField = value;
                    this.RaisePropertyChanged("cache_dateutc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cache_filename {
            get {
                return this.cache_filenameField;
            }
            set {
                if ((object.ReferenceEquals(this.cache_filenameField, value) != true)) {
                    this.cache_filenameField = value;
                    this.RaisePropertyChanged("cache_filename");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cache_fullpath {
            get {
                return this.cache_fullpathField;
            }
            set {
                if ((object.ReferenceEquals(this.cache_fullpathField, value) != true)) {
                    this.cache_fullpathField = value;
                    this.RaisePropertyChanged("cache_fullpath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string reportderivedtype_guid {
            get {
                return this.reportderivedtype_guidField;
            }
            set {
                if ((object.ReferenceEquals(this.reportderivedtype_guidField, value) != true)) {
                    this.reportderivedtype_guidField = value;
                    this.RaisePropertyChanged("reportderivedtype_guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int savedreport_id {
            get {
                return this.savedreport_idField;
            }
            set {
                if ((this.savedreport_idField.Equals(value) != true)) {
                    this.savedreport_idField = value;
                    this.RaisePropertyChanged("savedreport_id");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SharedReportRaw", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class SharedReportRaw : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DaterangeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReportNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SharedReportIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UserIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime reportenddatetimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime reportstartdatetimeField;
        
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
        public string DaterangeType {
            get {
                return this.DaterangeTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.DaterangeTypeField, value) != true)) {
                    this.DaterangeTypeField = value;
                    this.RaisePropertyChanged("DaterangeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportName {
            get {
                return this.ReportNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportNameField, value) != true)) {
                    this.ReportNameField = value;
                    this.RaisePropertyChanged("ReportName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SharedReportId {
            get {
                return this.SharedReportIdField;
            }
            set {
                if ((this.SharedReportIdField.Equals(value) != true)) {
                    this.SharedReportIdField = value;
                    this.RaisePropertyChanged("SharedReportId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserId {
            get {
                return this.UserIdField;
            }
            set {
                if ((this.UserIdField.Equals(value) != true)) {
                    this.UserIdField = value;
                    this.RaisePropertyChanged("UserId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime reportenddatetime {
            get {
                return this.reportenddatetimeField;
            }
            set {
                if ((this.reportenddatetimeField.Equals(value) != true)) {
                    this.reportenddatetimeField = value;
                    this.RaisePropertyChanged("reportenddatetime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime reportstartdatetime {
            get {
                return this.reportstartdatetimeField;
            }
            set {
                if ((this.reportstartdatetimeField.Equals(value) != true)) {
                    this.reportstartdatetimeField = value;
                    this.RaisePropertyChanged("reportstartdatetime");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddZone", WrapperNamespace="", IsWrapped=true)]
    public partial class AddZoneRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public SelteNor.ServiceReference1.Zone type;
        
        public AddZoneRequest() {
        }
        
        public AddZoneRequest(SelteNor.ServiceReference1.Zone type) {
            this.type = type;
        }
    }
}
