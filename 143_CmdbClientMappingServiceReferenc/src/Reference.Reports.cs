namespace CmdbClientMapping.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomReportTypeRaw", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public class CustomReportTypeRaw : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int accessSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string created_byField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int customreporttype_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customreporttype_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customreporttype_sqlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customreporttype_sum_columnsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportcreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportupdatedField;
        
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
        public int accessSettings {
            get {
                return this.accessSettingsField;
            }
            set {
                if ((this.accessSettingsField.Equals(value) != true)) {
                    this.accessSettingsField = value;
                    this.RaisePropertyChanged("accessSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string created_by {
            get {
                return this.created_byField;
            }
            set {
                if ((object.ReferenceEquals(this.created_byField, value) != true)) {
                    this.created_byField = value;
                    this.RaisePropertyChanged("created_by");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int customreporttype_id {
            get {
                return this.customreporttype_idField;
            }
            set {
                if ((this.customreporttype_idField.Equals(value) != true)) {
                    this.customreporttype_idField = value;
                    this.RaisePropertyChanged("customreporttype_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customreporttype_name {
            get {
                return this.customreporttype_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.customreporttype_nameField, value) != true)) {
                    this.customreporttype_nameField = value;
                    this.RaisePropertyChanged("customreporttype_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customreporttype_sql {
            get {
                return this.customreporttype_sqlField;
            }
            set {
                if ((object.ReferenceEquals(this.customreporttype_sqlField, value) != true)) {
                    this.customreporttype_sqlField = value;
                    this.RaisePropertyChanged("customreporttype_sql");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customreporttype_sum_columns {
            get {
                return this.customreporttype_sum_columnsField;
            }
            set {
                if ((object.ReferenceEquals(this.customreporttype_sum_columnsField, value) != true)) {
                    this.customreporttype_sum_columnsField = value;
                    this.RaisePropertyChanged("customreporttype_sum_columns");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomReportType", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public class CustomReportType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int accessSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string created_byField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int customreporttype_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customreporttype_nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customreporttype_sqlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customreporttype_sum_columnsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportcreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime datereportupdatedField;
        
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
        public int accessSettings {
            get {
                return this.accessSettingsField;
            }
            set {
                if ((this.accessSettingsField.Equals(value) != true)) {
                    this.accessSettingsField = value;
                    this.RaisePropertyChanged("accessSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string created_by {
            get {
                return this.created_byField;
            }
            set {
                if ((object.ReferenceEquals(this.created_byField, value) != true)) {
                    this.created_byField = value;
                    this.RaisePropertyChanged("created_by");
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
        public int customreporttype_id {
            get {
                return this.customreporttype_idField;
            }
            set {
                if ((this.customreporttype_idField.Equals(value) != true)) {
                    this.customreporttype_idField = value;
                    this.RaisePropertyChanged("customreporttype_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customreporttype_name {
            get {
                return this.customreporttype_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.customreporttype_nameField, value) != true)) {
                    this.customreporttype_nameField = value;
                    this.RaisePropertyChanged("customreporttype_name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customreporttype_sql {
            get {
                return this.customreporttype_sqlField;
            }
            set {
                if ((object.ReferenceEquals(this.customreporttype_sqlField, value) != true)) {
                    this.customreporttype_sqlField = value;
                    this.RaisePropertyChanged("customreporttype_sql");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customreporttype_sum_columns {
            get {
                return this.customreporttype_sum_columnsField;
            }
            set {
                if ((object.ReferenceEquals(this.customreporttype_sum_columnsField, value) != true)) {
                    this.customreporttype_sum_columnsField = value;
                    this.RaisePropertyChanged("customreporttype_sum_columns");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Report", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public class Report : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DashboardViewMetadataXmlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FullViewMetadataXmlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid GUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RelationsXmlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ReportBaseTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReportCacheInterfaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReportInterfaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReportInterfaceMetadataXmlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SharedMetadataXmlField;
        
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
        public string DashboardViewMetadataXml {
            get {
                return this.DashboardViewMetadataXmlField;
            }
            set {
                if ((object.ReferenceEquals(this.DashboardViewMetadataXmlField, value) != true)) {
                    this.DashboardViewMetadataXmlField = value;
                    this.RaisePropertyChanged("DashboardViewMetadataXml");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullViewMetadataXml {
            get {
                return this.FullViewMetadataXmlField;
            }
            set {
                if ((object.ReferenceEquals(this.FullViewMetadataXmlField, value) != true)) {
                    this.FullViewMetadataXmlField = value;
                    this.RaisePropertyChanged("FullViewMetadataXml");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelationsXml {
            get {
                return this.RelationsXmlField;
            }
            set {
                if ((object.ReferenceEquals(this.RelationsXmlField, value) != true)) {
                    this.RelationsXmlField = value;
                    this.RaisePropertyChanged("RelationsXml");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ReportBaseTypeId {
            get {
                return this.ReportBaseTypeIdField;
            }
            set {
                if ((this.ReportBaseTypeIdField.Equals(value) != true)) {
                    this.ReportBaseTypeIdField = value;
                    this.RaisePropertyChanged("ReportBaseTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportCacheInterface {
            get {
                return this.ReportCacheInterfaceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportCacheInterfaceField, value) != true)) {
                    this.ReportCacheInterfaceField = value;
                    this.RaisePropertyChanged("ReportCacheInterface");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportInterface {
            get {
                return this.ReportInterfaceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportInterfaceField, value) != true)) {
                    this.ReportInterfaceField = value;
                    this.RaisePropertyChanged("ReportInterface");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportInterfaceMetadataXml {
            get {
                return this.ReportInterfaceMetadataXmlField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportInterfaceMetadataXmlField, value) != true)) {
                    this.ReportInterfaceMetadataXmlField = value;
                    this.RaisePropertyChanged("ReportInterfaceMetadataXml");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SharedMetadataXml {
            get {
                return this.SharedMetadataXmlField;
            }
            set {
                if ((object.ReferenceEquals(this.SharedMetadataXmlField, value) != true)) {
                    this.SharedMetadataXmlField = value;
                    this.RaisePropertyChanged("SharedMetadataXml");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportBaseType", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public class ReportBaseType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SavedReportRaw", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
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
}
