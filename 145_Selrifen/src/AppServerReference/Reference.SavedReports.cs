#pragma warning disable 1591

namespace AppServerReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    public partial class SavedReport {
        
        private int accessSettingsField;
        
        private bool accessSettingsFieldSpecified;
        
        private bool isScheduleEnabledField;
        
        private bool isScheduleEnabledFieldSpecified;
        
        private int scheduleGroupIdField;
        
        private bool scheduleGroupIdFieldSpecified;
        
        private ESchedulePriority schedulePriorityField;
        
        private bool schedulePriorityFieldSpecified;
        
        private string annotationField;
        
        private int associatedAlertsField;
        
        private bool associatedAlertsFieldSpecified;
        
        private string cacheGuidField;
        
        private int commandobject_idField;
        
        private bool commandobject_idFieldSpecified;
        
        private ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteriaField;
        
        private System.DateTime datereportcreatedField;
        
        private bool datereportcreatedFieldSpecified;
        
        private System.DateTime datereportupdatedField;
        
        private bool datereportupdatedFieldSpecified;
        
        private string email_addressesField;
        
        private bool includeCriteriaField;
        
        private bool includeCriteriaFieldSpecified;
        
        private bool includeReportDescriptionField;
        
        private bool includeReportDescriptionFieldSpecified;
        
        private System.Nullable<bool> isAutosavedReportField;
        
        private bool isAutosavedReportFieldSpecified;
        
        private bool isDashboardField;
        
        private bool isDashboardFieldSpecified;
        
        private bool isGlobalDefaultField;
        
        private bool isGlobalDefaultFieldSpecified;
        
        private bool isHiddenField;
        
        private bool isHiddenFieldSpecified;
        
        private bool isPrivateDefaultField;
        
        private bool isPrivateDefaultFieldSpecified;
        
        private bool isTemplateField;
        
        private bool isTemplateFieldSpecified;
        
        private string reportderivedtype_guidField;
        
        private int reportderivedtype_idField;
        
        private bool reportderivedtype_idFieldSpecified;
        
        private int reportqualifiertype_idField;
        
        private bool reportqualifiertype_idFieldSpecified;
        
        private string savedreport_date_range_typeField;
        
        private string savedreport_descriptionField;
        
        private System.DateTime savedreport_end_datetimeField;
        
        private bool savedreport_end_datetimeFieldSpecified;
        
        private string savedreport_guidField;
        
        private int savedreport_idField;
        
        private bool savedreport_idFieldSpecified;
        
        private string savedreport_nameField;
        
        private System.DateTime savedreport_start_datetimeField;
        
        private bool savedreport_start_datetimeFieldSpecified;
        
        private string savedreport_user_sqlField;
        
        private int timezone_idField;
        
        private bool timezone_idFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int AccessSettings {
            get {
                return this.accessSettingsField;
            }
            set {
                this.accessSettingsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessSettingsSpecified {
            get {
                return this.accessSettingsFieldSpecified;
            }
            set {
                this.accessSettingsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool IsScheduleEnabled {
            get {
                return this.isScheduleEnabledField;
            }
            set {
                this.isScheduleEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsScheduleEnabledSpecified {
            get {
                return this.isScheduleEnabledFieldSpecified;
            }
            set {
                this.isScheduleEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ScheduleGroupId {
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ESchedulePriority SchedulePriority {
            get {
                return this.schedulePriorityField;
            }
            set {
                this.schedulePriorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SchedulePrioritySpecified {
            get {
                return this.schedulePriorityFieldSpecified;
            }
            set {
                this.schedulePriorityFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string annotation {
            get {
                return this.annotationField;
            }
            set {
                this.annotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int associatedAlerts {
            get {
                return this.associatedAlertsField;
            }
            set {
                this.associatedAlertsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool associatedAlertsSpecified {
            get {
                return this.associatedAlertsFieldSpecified;
            }
            set {
                this.associatedAlertsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string cacheGuid {
            get {
                return this.cacheGuidField;
            }
            set {
                this.cacheGuidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int commandobject_id {
            get {
                return this.commandobject_idField;
            }
            set {
                this.commandobject_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool commandobject_idSpecified {
            get {
                return this.commandobject_idFieldSpecified;
            }
            set {
                this.commandobject_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime datereportcreated {
            get {
                return this.datereportcreatedField;
            }
            set {
                this.datereportcreatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datereportcreatedSpecified {
            get {
                return this.datereportcreatedFieldSpecified;
            }
            set {
                this.datereportcreatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public System.DateTime datereportupdated {
            get {
                return this.datereportupdatedField;
            }
            set {
                this.datereportupdatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datereportupdatedSpecified {
            get {
                return this.datereportupdatedFieldSpecified;
            }
            set {
                this.datereportupdatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string email_addresses {
            get {
                return this.email_addressesField;
            }
            set {
                this.email_addressesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool includeCriteria {
            get {
                return this.includeCriteriaField;
            }
            set {
                this.includeCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeCriteriaSpecified {
            get {
                return this.includeCriteriaFieldSpecified;
            }
            set {
                this.includeCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool includeReportDescription {
            get {
                return this.includeReportDescriptionField;
            }
            set {
                this.includeReportDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeReportDescriptionSpecified {
            get {
                return this.includeReportDescriptionFieldSpecified;
            }
            set {
                this.includeReportDescriptionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<bool> isAutosavedReport {
            get {
                return this.isAutosavedReportField;
            }
            set {
                this.isAutosavedReportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAutosavedReportSpecified {
            get {
                return this.isAutosavedReportFieldSpecified;
            }
            set {
                this.isAutosavedReportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool isDashboard {
            get {
                return this.isDashboardField;
            }
            set {
                this.isDashboardField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isDashboardSpecified {
            get {
                return this.isDashboardFieldSpecified;
            }
            set {
                this.isDashboardFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool isGlobalDefault {
            get {
                return this.isGlobalDefaultField;
            }
            set {
                this.isGlobalDefaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isGlobalDefaultSpecified {
            get {
                return this.isGlobalDefaultFieldSpecified;
            }
            set {
                this.isGlobalDefaultFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool isHidden {
            get {
                return this.isHiddenField;
            }
            set {
                this.isHiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isHiddenSpecified {
            get {
                return this.isHiddenFieldSpecified;
            }
            set {
                this.isHiddenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool isPrivateDefault {
            get {
                return this.isPrivateDefaultField;
            }
            set {
                this.isPrivateDefaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isPrivateDefaultSpecified {
            get {
                return this.isPrivateDefaultFieldSpecified;
            }
            set {
                this.isPrivateDefaultFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool isTemplate {
            get {
                return this.isTemplateField;
            }
            set {
                this.isTemplateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isTemplateSpecified {
            get {
                return this.isTemplateFieldSpecified;
            }
            set {
                this.isTemplateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string reportderivedtype_guid {
            get {
                return this.reportderivedtype_guidField;
            }
            set {
                this.reportderivedtype_guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public int reportderivedtype_id {
            get {
                return this.reportderivedtype_idField;
            }
            set {
                this.reportderivedtype_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reportderivedtype_idSpecified {
            get {
                return this.reportderivedtype_idFieldSpecified;
            }
            set {
                this.reportderivedtype_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public int reportqualifiertype_id {
            get {
                return this.reportqualifiertype_idField;
            }
            set {
                this.reportqualifiertype_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reportqualifiertype_idSpecified {
            get {
                return this.reportqualifiertype_idFieldSpecified;
            }
            set {
                this.reportqualifiertype_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public string savedreport_date_range_type {
            get {
                return this.savedreport_date_range_typeField;
            }
            set {
                this.savedreport_date_range_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public string savedreport_description {
            get {
                return this.savedreport_descriptionField;
            }
            set {
                this.savedreport_descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public System.DateTime savedreport_end_datetime {
            get {
                return this.savedreport_end_datetimeField;
            }
            set {
                this.savedreport_end_datetimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool savedreport_end_datetimeSpecified {
            get {
                return this.savedreport_end_datetimeFieldSpecified;
            }
            set {
                this.savedreport_end_datetimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string savedreport_guid {
            get {
                return this.savedreport_guidField;
            }
            set {
                this.savedreport_guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public int savedreport_id {
            get {
                return this.savedreport_idField;
            }
            set {
                this.savedreport_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool savedreport_idSpecified {
            get {
                return this.savedreport_idFieldSpecified;
            }
            set {
                this.savedreport_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=28)]
        public string savedreport_name {
            get {
                return this.savedreport_nameField;
            }
            set {
                this.savedreport_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public System.DateTime savedreport_start_datetime {
            get {
                return this.savedreport_start_datetimeField;
            }
            set {
                this.savedreport_start_datetimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool savedreport_start_datetimeSpecified {
            get {
                return this.savedreport_start_datetimeFieldSpecified;
            }
            set {
                this.savedreport_start_datetimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=30)]
        public string savedreport_user_sql {
            get {
                return this.savedreport_user_sqlField;
            }
            set {
                this.savedreport_user_sqlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public int timezone_id {
            get {
                return this.timezone_idField;
            }
            set {
                this.timezone_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timezone_idSpecified {
            get {
                return this.timezone_idFieldSpecified;
            }
            set {
                this.timezone_idFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateV54SavedReportsResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class UpdateV54SavedReportsResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    public partial class SavedReportRaw {
        
        private int access_settingsField;
        
        private bool access_settingsFieldSpecified;
        
        private int associated_alertsField;
        
        private bool associated_alertsFieldSpecified;
        
        private int commandobject_idField;
        
        private bool commandobject_idFieldSpecified;
        
        private System.DateTime datereportcreatedField;
        
        private bool datereportcreatedFieldSpecified;
        
        private System.DateTime datereportupdatedField;
        
        private bool datereportupdatedFieldSpecified;
        
        private System.Nullable<bool> isAutosavedReportField;
        
        private bool isAutosavedReportFieldSpecified;
        
        private bool is_global_defaultField;
        
        private bool is_global_defaultFieldSpecified;
        
        private bool is_hiddenField;
        
        private bool is_hiddenFieldSpecified;
        
        private bool is_private_defaultField;
        
        private bool is_private_defaultFieldSpecified;
        
        private bool is_templateField;
        
        private bool is_templateFieldSpecified;
        
        private string reportderivedtype_guidField;
        
        private int reportderivedtype_idField;
        
        private bool reportderivedtype_idFieldSpecified;
        
        private string reportdisplaytypeField;
        
        private int reportqualifiertype_idField;
        
        private bool reportqualifiertype_idFieldSpecified;
        
        private string savedreport_descriptionField;
        
        private string savedreport_guidField;
        
        private int savedreport_idField;
        
        private bool savedreport_idFieldSpecified;
        
        private string savedreport_nameField;
        
        private string savedreport_xmlField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int access_settings {
            get {
                return this.access_settingsField;
            }
            set {
                this.access_settingsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool access_settingsSpecified {
            get {
                return this.access_settingsFieldSpecified;
            }
            set {
                this.access_settingsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int associated_alerts {
            get {
                return this.associated_alertsField;
            }
            set {
                this.associated_alertsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool associated_alertsSpecified {
            get {
                return this.associated_alertsFieldSpecified;
            }
            set {
                this.associated_alertsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int commandobject_id {
            get {
                return this.commandobject_idField;
            }
            set {
                this.commandobject_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool commandobject_idSpecified {
            get {
                return this.commandobject_idFieldSpecified;
            }
            set {
                this.commandobject_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime datereportcreated {
            get {
                return this.datereportcreatedField;
            }
            set {
                this.datereportcreatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datereportcreatedSpecified {
            get {
                return this.datereportcreatedFieldSpecified;
            }
            set {
                this.datereportcreatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime datereportupdated {
            get {
                return this.datereportupdatedField;
            }
            set {
                this.datereportupdatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datereportupdatedSpecified {
            get {
                return this.datereportupdatedFieldSpecified;
            }
            set {
                this.datereportupdatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<bool> isAutosavedReport {
            get {
                return this.isAutosavedReportField;
            }
            set {
                this.isAutosavedReportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isAutosavedReportSpecified {
            get {
                return this.isAutosavedReportFieldSpecified;
            }
            set {
                this.isAutosavedReportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool is_global_default {
            get {
                return this.is_global_defaultField;
            }
            set {
                this.is_global_defaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool is_global_defaultSpecified {
            get {
                return this.is_global_defaultFieldSpecified;
            }
            set {
                this.is_global_defaultFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool is_hidden {
            get {
                return this.is_hiddenField;
            }
            set {
                this.is_hiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool is_hiddenSpecified {
            get {
                return this.is_hiddenFieldSpecified;
            }
            set {
                this.is_hiddenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool is_private_default {
            get {
                return this.is_private_defaultField;
            }
            set {
                this.is_private_defaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool is_private_defaultSpecified {
            get {
                return this.is_private_defaultFieldSpecified;
            }
            set {
                this.is_private_defaultFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public bool is_template {
            get {
                return this.is_templateField;
            }
            set {
                this.is_templateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool is_templateSpecified {
            get {
                return this.is_templateFieldSpecified;
            }
            set {
                this.is_templateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string reportderivedtype_guid {
            get {
                return this.reportderivedtype_guidField;
            }
            set {
                this.reportderivedtype_guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int reportderivedtype_id {
            get {
                return this.reportderivedtype_idField;
            }
            set {
                this.reportderivedtype_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reportderivedtype_idSpecified {
            get {
                return this.reportderivedtype_idFieldSpecified;
            }
            set {
                this.reportderivedtype_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string reportdisplaytype {
            get {
                return this.reportdisplaytypeField;
            }
            set {
                this.reportdisplaytypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int reportqualifiertype_id {
            get {
                return this.reportqualifiertype_idField;
            }
            set {
                this.reportqualifiertype_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reportqualifiertype_idSpecified {
            get {
                return this.reportqualifiertype_idFieldSpecified;
            }
            set {
                this.reportqualifiertype_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public string savedreport_description {
            get {
                return this.savedreport_descriptionField;
            }
            set {
                this.savedreport_descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string savedreport_guid {
            get {
                return this.savedreport_guidField;
            }
            set {
                this.savedreport_guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int savedreport_id {
            get {
                return this.savedreport_idField;
            }
            set {
                this.savedreport_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool savedreport_idSpecified {
            get {
                return this.savedreport_idFieldSpecified;
            }
            set {
                this.savedreport_idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public string savedreport_name {
            get {
                return this.savedreport_nameField;
            }
            set {
                this.savedreport_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public string savedreport_xml {
            get {
                return this.savedreport_xmlField;
            }
            set {
                this.savedreport_xmlField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateSavedReportsResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class UpdateSavedReportsResponse {
    }
}

#pragma warning restore 1591
