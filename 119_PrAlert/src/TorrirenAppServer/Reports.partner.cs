namespace PrAlert.TorrirenAppServer
{
    using System.Runtime.Serialization;
    using System;


    /// <summary>
    /// Reports  object
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "Report", Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [Serializable]
    public class Report : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string DashboardViewMetadataXmlField;

        [OptionalField]
        private string FullViewMetadataXmlField;

        [OptionalField]
        private System.Guid GUIDField;

        [OptionalField]
        private int IdField;

        [OptionalField]
        private string NameField;

        [OptionalField]
        private string RelationsXmlField;

        [OptionalField]
        private int ReportBaseTypeIdField;

        [OptionalField]
        private string ReportCacheInterfaceField;

        [OptionalField]
        private string ReportInterfaceField;

        [OptionalField]
        private string ReportInterfaceMetadataXmlField;

        [OptionalField]
        private string SharedMetadataXmlField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string DashboardViewMetadataXml
        {
            get
            {
                return this.DashboardViewMetadataXmlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DashboardViewMetadataXmlField, value) != true))
                {
                    this.DashboardViewMetadataXmlField = value;
                    this.RaisePropertyChanged("DashboardViewMetadataXml");
                }
            }
        }

        [DataMember]
        public string FullViewMetadataXml
        {
            get
            {
                return this.FullViewMetadataXmlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.FullViewMetadataXmlField, value) != true))
                {
                    this.FullViewMetadataXmlField = value;
                    this.RaisePropertyChanged("FullViewMetadataXml");
                }
            }
        }

        [DataMember]
        public System.Guid GUID
        {
            get
            {
                return this.GUIDField;
            }
            set
            {
                if ((this.GUIDField.Equals(value) != true))
                {
                    this.GUIDField = value;
                    this.RaisePropertyChanged("GUID");
                }
            }
        }


        [DataMember]
        public int Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                if ((this.IdField.Equals(value) != true))
                {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NameField, value) != true))
                {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string RelationsXml
        {
            get
            {
                return this.RelationsXmlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.RelationsXmlField, value) != true))
                {
                    this.RelationsXmlField = value;
                    this.RaisePropertyChanged("RelationsXml");
                }
            }
        }

        [DataMember]
        public int ReportBaseTypeId
        {
            get
            {
                return this.ReportBaseTypeIdField;
            }
            set
            {
                if ((this.ReportBaseTypeIdField.Equals(value) != true))
                {
                    this.ReportBaseTypeIdField = value;
                    this.RaisePropertyChanged("ReportBaseTypeId");
                }
            }
        }

        [DataMember]
        public string ReportCacheInterface
        {
            get
            {
                return this.ReportCacheInterfaceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReportCacheInterfaceField, value) != true))
                {
                    this.ReportCacheInterfaceField = value;
                    this.RaisePropertyChanged("ReportCacheInterface");
                }
            }
        }

        [DataMember]
        public string ReportInterface
        {
            get
            {
                return this.ReportInterfaceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReportInterfaceField, value) != true))
                {
                    this.ReportInterfaceField = value;
                    this.RaisePropertyChanged("ReportInterface");
                }
            }
        }

        [DataMember]
        public string ReportInterfaceMetadataXml
        {
            get
            {
                return this.ReportInterfaceMetadataXmlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ReportInterfaceMetadataXmlField, value) != true))
                {
                    this.ReportInterfaceMetadataXmlField = value;
                    this.RaisePropertyChanged("ReportInterfaceMetadataXml");
                }
            }
        }

        [DataMember]
        public string SharedMetadataXml
        {
            get
            {
                return this.SharedMetadataXmlField;
            }
            set
            {
                if ((object.ReferenceEquals(this.SharedMetadataXmlField, value) != true))
                {
                    this.SharedMetadataXmlField = value;
                    this.RaisePropertyChanged("SharedMetadataXml");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;



        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ReportBaseType", Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public class ReportBaseType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid DataSchemaGUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataSchemaNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DataSchemaXMLField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid GUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DataSchemaGUID {
            get {
                return this.DataSchemaGUIDField;
            }
            set {
                if ((this.DataSchemaGUIDField.Equals(value) != true)) {
                    this.DataSchemaGUIDField = value;
                    this.RaisePropertyChanged("DataSchemaGUID");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSchemaName {
            get {
                return this.DataSchemaNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DataSchemaNameField, value) != true)) {
                    this.DataSchemaNameField = value;
                    this.RaisePropertyChanged("DataSchemaName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSchemaXML {
            get {
                return this.DataSchemaXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.DataSchemaXMLField, value) != true)) {
                    this.DataSchemaXMLField = value;
                    this.RaisePropertyChanged("DataSchemaXML");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid GUID {
            get {
                return this.GUIDField;
            }
            set {
                if ((this.GUIDField.Equals(value) != true)) {
                    this.GUIDField = value;
                    this.RaisePropertyChanged("GUID");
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SavedReportRaw", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    public class SavedReportRaw : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SavedReport", Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public class SavedReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccessSettingsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsScheduleEnabledField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ScheduleGroupIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ESchedulePriority SchedulePriorityField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annotationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int associatedAlertsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int commandobject_idField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteriaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportcreatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportupdatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string email_addressesField;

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
        private string savedreport_descriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid savedreport_guidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int savedreport_idField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string savedreport_nameField;
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccessSettings
        {
            get
            {
                return this.AccessSettingsField;
            }
            set
            {
                if ((this.AccessSettingsField.Equals(value) != true))
                {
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
        public ESchedulePriority SchedulePriority {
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
        public System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria {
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
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;



        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ReportSet", Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [Serializable]
    public class ReportSet : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {

        [NonSerialized]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [OptionalField]
        private string DescriptionField;

        [OptionalField]
        private int IDField;

        [OptionalField]
        private string NameField;

        [OptionalField]
        private string TagField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [DataMember]
        public string Description
        {
            get
            {
                return this.DescriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true))
                {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public int ID
        {
            get
            {
                return this.IDField;
            }
            set
            {
                if ((this.IDField.Equals(value) != true))
                {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this.NameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.NameField, value) != true))
                {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string Tag
        {
            get
            {
                return this.TagField;
            }
            set
            {
                if ((object.ReferenceEquals(this.TagField, value) != true))
                {
                    this.TagField = value;
                    this.RaisePropertyChanged("Tag");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;



        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
