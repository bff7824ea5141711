namespace RunAIServices.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CriteriaMetadata", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class CriteriaMetadata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CriteriaIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CriteriaNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CriteriaTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CriteriaXmlField;
        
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
        public int CriteriaId {
            get {
                return this.CriteriaIdField;
            }
            set {
                if ((this.CriteriaIdField.Equals(value) != true)) {
                    this.CriteriaIdField = value;
                    this.RaisePropertyChanged("CriteriaId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CriteriaName {
            get {
                return this.CriteriaNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CriteriaNameField, value) != true)) {
                    this.CriteriaNameField = value;
                    this.RaisePropertyChanged("CriteriaName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CriteriaType {
            get {
                return this.CriteriaTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.CriteriaTypeField, value) != true)) {
                    this.CriteriaTypeField = value;
                    this.RaisePropertyChanged("CriteriaType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CriteriaXml {
            get {
                return this.CriteriaXmlField;
            }
            set {
                if ((object.ReferenceEquals(this.CriteriaXmlField, value) != true)) {
                    this.CriteriaXmlField = value;
                    this.RaisePropertyChanged("CriteriaXml");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ReportBaseType", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class ReportBaseType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Report", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class Report : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdditionalInfoExportReport", Namespace="http://schemas.datacontract.org/2004/07/Entities.Reports")]
    [System.SerializableAttribute()]
    public partial class AdditionalInfoExportReport : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsHighChartsExportEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ObladexCachePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MaxImagesInExportEmbeddedHtmlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool Use2020ReportExportFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool Use2020ReportExportPDFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool Use2020ReportExportTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool Use2020ReportIconsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseNewLookInEmailAndExportsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string companyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, LookupItem[]> critItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string criteriaXMLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> customFailureErrorCodeWithIconField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string customFailureIconBase64Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dbVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailFromEmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string emailFromNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<int, string> errorSetsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string formatterDatetimeValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string formatterShortDatetimeValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string obladexCacheRetentionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string logoBase64Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CriteriaMetadata[] lstCrmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string maxImagesInExportEmbeddedHtml1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid operationGuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string outputFileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Report repField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReportBaseType repTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReportBaseType[] repTypesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReportData reportDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int reportDataMetricsIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] reportStreamField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Report[] reportsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] savedReportField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SavedReportCriteria savedReportCriteriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SavedReport srField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TimeZone timeZoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int timeZoneIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string timeZoneNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string timestampField;
        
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
        public bool IsHighChartsExportEnabled {
            get {
                return this.IsHighChartsExportEnabledField;
            }
            set {
                if ((this.IsHighChartsExportEnabledField.Equals(value) != true)) {
                    this.IsHighChartsExportEnabledField = value;
                    this.RaisePropertyChanged("IsHighChartsExportEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ObladexCachePath {
            get {
                return this.ObladexCachePathField;
            }
            set {
                if ((object.ReferenceEquals(this.ObladexCachePathField, value) != true)) {
                    this.ObladexCachePathField = value;
                    this.RaisePropertyChanged("ObladexCachePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaxImagesInExportEmbeddedHtml {
            get {
                return this.MaxImagesInExportEmbeddedHtmlField;
            }
            set {
                if ((object.ReferenceEquals(this.MaxImagesInExportEmbeddedHtmlField, value) != true)) {
                    this.MaxImagesInExportEmbeddedHtmlField = value;
                    this.RaisePropertyChanged("MaxImagesInExportEmbeddedHtml");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Use2020ReportExportFormat {
            get {
                return this.Use2020ReportExportFormatField;
            }
            set {
                if ((this.Use2020ReportExportFormatField.Equals(value) != true)) {
                    this.Use2020ReportExportFormatField = value;
                    this.RaisePropertyChanged("Use2020ReportExportFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Use2020ReportExportPDF {
            get {
                return this.Use2020ReportExportPDFField;
            }
            set {
                if ((this.Use2020ReportExportPDFField.Equals(value) != true)) {
                    this.Use2020ReportExportPDFField = value;
                    this.RaisePropertyChanged("Use2020ReportExportPDF");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Use2020ReportExportText {
            get {
                return this.Use2020ReportExportTextField;
            }
            set {
                if ((this.Use2020ReportExportTextField.Equals(value) != true)) {
                    this.Use2020ReportExportTextField = value;
                    this.RaisePropertyChanged("Use2020ReportExportText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Use2020ReportIcons {
            get {
                return this.Use2020ReportIconsField;
            }
            set {
                if ((this.Use2020ReportIconsField.Equals(value) != true)) {
                    this.Use2020ReportIconsField = value;
                    this.RaisePropertyChanged("Use2020ReportIcons");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseNewLookInEmailAndExports {
            get {
                return this.UseNewLookInEmailAndExportsField;
            }
            set {
                if ((this.UseNewLookInEmailAndExportsField.Equals(value) != true)) {
                    this.UseNewLookInEmailAndExportsField = value;
                    this.RaisePropertyChanged("UseNewLookInEmailAndExports");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string companyName {
            get {
                return this.companyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.companyNameField, value) != true)) {
                    this.companyNameField = value;
                    this.RaisePropertyChanged("companyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, LookupItem[]> critItems {
            get {
                return this.critItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.critItemsField, value) != true)) {
                    this.critItemsField = value;
                    this.RaisePropertyChanged("critItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string criteriaXML {
            get {
                return this.criteriaXMLField;
            }
            set {
                if ((object.ReferenceEquals(this.criteriaXMLField, value) != true)) {
                    this.criteriaXMLField = value;
                    this.RaisePropertyChanged("criteriaXML");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> customFailureErrorCodeWithIcon {
            get {
                return this.customFailureErrorCodeWithIconField;
            }
            set {
                if ((this.customFailureErrorCodeWithIconField.Equals(value) != true)) {
                    this.customFailureErrorCodeWithIconField = value;
                    this.RaisePropertyChanged("customFailureErrorCodeWithIcon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string customFailureIconBase64 {
            get {
                return this.customFailureIconBase64Field;
            }
            set {
                if ((object.ReferenceEquals(this.customFailureIconBase64Field, value) != true)) {
                    this.customFailureIconBase64Field = value;
                    this.RaisePropertyChanged("customFailureIconBase64");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string dbVersion {
            get {
                return this.dbVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.dbVersionField, value) != true)) {
                    this.dbVersionField = value;
                    this.RaisePropertyChanged("dbVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string emailFromEmail {
            get {
                return this.emailFromEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.emailFromEmailField, value) != true)) {
                    this.emailFromEmailField = value;
                    this.RaisePropertyChanged("emailFromEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string emailFromName {
            get {
                return this.emailFromNameField;
            }
            set {
                if ((object.ReferenceEquals(this.emailFromNameField, value) != true)) {
                    this.emailFromNameField = value;
                    this.RaisePropertyChanged("emailFromName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<int, string> errorSets {
            get {
                return this.errorSetsField;
            }
            set {
                if ((object.ReferenceEquals(this.errorSetsField, value) != true)) {
                    this.errorSetsField = value;
                    this.RaisePropertyChanged("errorSets");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string formatterDatetimeValue {
            get {
                return this.formatterDatetimeValueField;
            }
            set {
                if ((object.ReferenceEquals(this.formatterDatetimeValueField, value) != true)) {
                    this.formatterDatetimeValueField = value;
                    this.RaisePropertyChanged("formatterDatetimeValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string formatterShortDatetimeValue {
            get {
                return this.formatterShortDatetimeValueField;
            }
            set {
                if ((object.ReferenceEquals(this.formatterShortDatetimeValueField, value) != true)) {
                    this.formatterShortDatetimeValueField = value;
                    this.RaisePropertyChanged("formatterShortDatetimeValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string obladexCacheRetention {
            get {
                return this.obladexCacheRetentionField;
            }
            set {
                if ((object.ReferenceEquals(this.obladexCacheRetentionField, value) != true)) {
                    this.obladexCacheRetentionField = value;
                    this.RaisePropertyChanged("obladexCacheRetention");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string logoBase64 {
            get {
                return this.logoBase64Field;
            }
            set {
                if ((object.ReferenceEquals(this.logoBase64Field, value) != true)) {
                    this.logoBase64Field = value;
                    this.RaisePropertyChanged("logoBase64");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CriteriaMetadata[] lstCrm {
            get {
                return this.lstCrmField;
            }
            set {
                if ((object.ReferenceEquals(this.lstCrmField, value) != true)) {
                    this.lstCrmField = value;
                    this.RaisePropertyChanged("lstCrm");
                }
            }
        }
        

        [System.Runtime.Serialization.DataMemberAttribute(Name="maxImagesInExportEmbeddedHtml")]
        public string maxImagesInExportEmbeddedHtml1 {
            get {
                return this.maxImagesInExportEmbeddedHtml1Field;
            }
            set {
                if ((object.ReferenceEquals(this.maxImagesInExportEmbeddedHtml1Field, value) != true)) {
                    this.maxImagesInExportEmbeddedHtml1Field = value;
                    this.RaisePropertyChanged("maxImagesInExportEmbeddedHtml1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid operationGuid {
            get {
                return this.operationGuidField;
            }
            set {
                if ((this.operationGuidField.Equals(value) != true)) {
                    this.operationGuidField = value;
                    this.RaisePropertyChanged("operationGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string outputFileName {
            get {
                return this.outputFileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.outputFileNameField, value) != true)) {
                    this.outputFileNameField = value;
                    this.RaisePropertyChanged("outputFileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Report rep {
            get {
                return this.repField;
            }
            set {
                if ((object.ReferenceEquals(this.repField, value) != true)) {
                    this.repField = value;
                    this.RaisePropertyChanged("rep");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReportBaseType repType {
            get {
                return this.repTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.repTypeField, value) != true)) {
                    this.repTypeField = value;
                    this.RaisePropertyChanged("repType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReportBaseType[] repTypes {
            get {
                return this.repTypesField;
            }
            set {
                if ((object.ReferenceEquals(this.repTypesField, value) != true)) {
                    this.repTypesField = value;
                    this.RaisePropertyChanged("repTypes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ReportData reportData {
            get {
                return this.reportDataField;
            }
            set {
                if ((object.ReferenceEquals(this.reportDataField, value) != true)) {
                    this.reportDataField = value;
                    this.RaisePropertyChanged("reportData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int reportDataMetricsId {
            get {
                return this.reportDataMetricsIdField;
            }
            set {
                if ((this.reportDataMetricsIdField.Equals(value) != true)) {
                    this.reportDataMetricsIdField = value;
                    this.RaisePropertyChanged("reportDataMetricsId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] reportStream {
            get {
                return this.reportStreamField;
            }
            set {
                if ((object.ReferenceEquals(this.reportStreamField, value) != true)) {
                    this.reportStreamField = value;
                    this.RaisePropertyChanged("reportStream");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Report[] reports {
            get {
                return this.reportsField;
            }
            set {
                if ((object.ReferenceEquals(this.reportsField, value) != true)) {
                    this.reportsField = value;
                    this.RaisePropertyChanged("reports");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] savedReport {
            get {
                return this.savedReportField;
            }
            set {
                if ((object.ReferenceEquals(this.savedReportField, value) != true)) {
                    this.savedReportField = value;
                    this.RaisePropertyChanged("savedReport");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SavedReportCriteria savedReportCriteria {
            get {
                return this.savedReportCriteriaField;
            }
            set {
                if ((object.ReferenceEquals(this.savedReportCriteriaField, value) != true)) {
                    this.savedReportCriteriaField = value;
                    this.RaisePropertyChanged("savedReportCriteria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SavedReport sr {
            get {
                return this.srField;
            }
            set {
                if ((object.ReferenceEquals(this.srField, value) != true)) {
                    this.srField = value;
                    this.RaisePropertyChanged("sr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimeZone timeZone {
            get {
                return this.timeZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.timeZoneField, value) != true)) {
                    this.timeZoneField = value;
                    this.RaisePropertyChanged("timeZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int timeZoneID {
            get {
                return this.timeZoneIDField;
            }
            set {
                if ((this.timeZoneIDField.Equals(value) != true)) {
                    this.timeZoneIDField = value;
                    this.RaisePropertyChanged("timeZoneID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string timeZoneName {
            get {
                return this.timeZoneNameField;
            }
            set {
                if ((object.ReferenceEquals(this.timeZoneNameField, value) != true)) {
                    this.timeZoneNameField = value;
                    this.RaisePropertyChanged("timeZoneName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string timestamp {
            get {
                return this.timestampField;
            }
            set {
                if ((object.ReferenceEquals(this.timestampField, value) != true)) {
                    this.timestampField = value;
                    this.RaisePropertyChanged("timestamp");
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
