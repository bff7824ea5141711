namespace AppServerReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailReportDetailedWithDetails", WrapperNamespace="", IsWrapped=true)]
    public partial class MailReportDetailedWithDetailsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string reportGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string reportName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public string reportDetailGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteriaDetail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subject;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string messageBody;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=7)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fileTypes;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=8)]
        public bool includeCriteria;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=9)]
        public bool includeReportDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=10)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string reportDescription;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=11)]
        public bool includeReportURL;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=12)]
        public AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=13)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] addresses;
        
        public MailReportDetailedWithDetailsRequest() {
        }
        
        public MailReportDetailedWithDetailsRequest(
                    string reportGUID, 
                    AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria, 
                    string reportName, 
                    string reportDetailGuid, 
                    AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteriaDetail, 
                    string subject, 
                    string messageBody, 
                    string fileTypes, 
                    bool includeCriteria, 
                    bool includeReportDescription, 
                    string reportDescription, 
                    bool includeReportURL, 
                    AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, 
                    string[] addresses) {
            this.reportGUID = reportGUID;
            this.criteria = criteria;
            this.reportName = reportName;
            this.reportDetailGuid = reportDetailGuid;
            this.criteriaDetail = criteriaDetail;
            this.subject = subject;
            this.messageBody = messageBody;
            this.fileTypes = fileTypes;
            this.includeCriteria = includeCriteria;
            this.includeReportDescription = includeReportDescription;
            this.reportDescription = reportDescription;
            this.includeReportURL = includeReportURL;
            this.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            this.addresses = addresses;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailReportDetailedWithDetailsResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class MailReportDetailedWithDetailsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string MailReportDetailedWithDetailsResult;
        
        public MailReportDetailedWithDetailsResponse() {
        }
        
        public MailReportDetailedWithDetailsResponse(string MailReportDetailedWithDetailsResult) {
            this.MailReportDetailedWithDetailsResult = MailReportDetailedWithDetailsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailSavedReport", WrapperNamespace="", IsWrapped=true)]
    public partial class MailSavedReportRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int savedReportId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mailedReportName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fileTypes;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="includeReportURL", Namespace="", Order=3)]
        public bool includeReportUrl;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="addresses", Namespace="", Order=5)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] addressees;
        
        public MailSavedReportRequest() {
        }
        
        public MailSavedReportRequest(
                    int savedReportId, 
                    string mailedReportName, 
                    string fileTypes, 
                    bool includeReportUrl, 
                    AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, 
                    string[] addressees) {
            this.savedReportId = savedReportId;
            this.mailedReportName = mailedReportName;
            this.fileTypes = fileTypes;
            this.includeReportUrl = includeReportUrl;
            this.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            this.addressees = addressees;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailSavedReportResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class MailSavedReportResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string MailSavedReportResult;
        
        public MailSavedReportResponse() {
        }
        
        public MailSavedReportResponse(string MailSavedReportResult) {
            this.MailSavedReportResult = MailSavedReportResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailSavedReportWithSubject", WrapperNamespace="", IsWrapped=true)]
    public partial class MailSavedReportWithSubjectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int savedReportId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mailedReportName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subject;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string messageBody;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fileTypes;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="includeReportURL", Namespace="", Order=5)]
        public bool includeReportUrl;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=6)]
        public AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="addresses", Namespace="", Order=7)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] addressees;
        
        public MailSavedReportWithSubjectRequest() {
        }
        
        public MailSavedReportWithSubjectRequest(
                    int savedReportId, 
                    string mailedReportName, 
                    string subject, 
                    string messageBody, 
                    string fileTypes, 
                    bool includeReportUrl, 
                    AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, 
                    string[] addressees) {
            this.savedReportId = savedReportId;
            this.mailedReportName = mailedReportName;
            this.subject = subject;
            this.messageBody = messageBody;
            this.fileTypes = fileTypes;
            this.includeReportUrl = includeReportUrl;
            this.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            this.addressees = addressees;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailSavedReportWithSubjectResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class MailSavedReportWithSubjectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string MailSavedReportWithSubjectResult;
        
        public MailSavedReportWithSubjectResponse() {
        }
        
        public MailSavedReportWithSubjectResponse(string MailSavedReportWithSubjectResult) {
            this.MailSavedReportWithSubjectResult = MailSavedReportWithSubjectResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailScheduledObject", WrapperNamespace="", IsWrapped=true)]
    public partial class MailScheduledObjectRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int commandObjectId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int requestId;
        
        public MailScheduledObjectRequest() {
        }
        
        public MailScheduledObjectRequest(int commandObjectId, int requestId) {
            this.commandObjectId = commandObjectId;
            this.requestId = requestId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MailScheduledObjectResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class MailScheduledObjectResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MailScheduledObjectResult;
        
        public MailScheduledObjectResponse() {
        }
        
        public MailScheduledObjectResponse(string MailScheduledObjectResult) {
            this.MailScheduledObjectResult = MailScheduledObjectResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EncryptPassword", WrapperNamespace="", IsWrapped=true)]
    public partial class EncryptPasswordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public EncryptPasswordRequest() {
        }
        
        public EncryptPasswordRequest(string password) {
            this.password = password;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EncryptPasswordResponse", WrapperNamespace="", IsWrapped=true)]
    public partial class EncryptPasswordResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EncryptPasswordResult;
        
        public EncryptPasswordResponse() {
        }
        
        public EncryptPasswordResponse(string EncryptPasswordResult) {
            this.EncryptPasswordResult = EncryptPasswordResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    public partial class EmailingSchedule {
        
        private string absoluteURIField;
        
        private System.Nullable<bool> altaVexCSVField;

        private bool altaVexCSVFieldSpecified;
        
        private bool altaVexExportEnableField;

        private bool altaVexExportEnableFieldSpecified;
        
        private System.Nullable<bool> altaVexHtmField;

        private bool altaVexHtmFieldSpecified;
        
        private System.Nullable<int> altaVexSavedreportIdField;

        private bool altaVexSavedreportIdFieldSpecified;
        
        private bool combineHtmFilesField;

        private bool combineHtmFilesFieldSpecified;
        
        private int commandObjectIdField;

        private bool commandObjectIdFieldSpecified;
        
        private int commandObjecttypeIdField;

        private bool commandObjecttypeIdFieldSpecified;
        
        private int[] emailBlocIdsField;
        
        private int emailEnabledField;

        private bool emailEnabledFieldSpecified;
        
        private int emailedObjectCommandobjectIdField;

        private bool emailedObjectCommandobjectIdFieldSpecified;
        
        private int[] emailedObjectCommandobjectIdsField;
        
        private string emailingScheduleNameField;
        
        private string emailsField;
        
        private string emailsMessageField;
        
        private string emailsSubjectField;
        
        private int exportEnabledField;

        private bool exportEnabledFieldSpecified;
        
        private System.Nullable<int> exportProviderEnabledField;

        private bool exportProviderEnabledFieldSpecified;
        
        private string fileTypesField;
        
        private bool includeCriteriaField;

        private bool includeCriteriaFieldSpecified;
        
        private bool includeEmailBlocNameInSubjectField;

        private bool includeEmailBlocNameInSubjectFieldSpecified;
        
        private bool includeReportDescriptionField;

        private bool includeReportDescriptionFieldSpecified;
        
        private bool includeReportURLField;

        private bool includeReportURLFieldSpecified;
        
        private int obladexCacheEnabledField;

        private bool obladexCacheEnabledFieldSpecified;
        
        private string personalizationSidField;
        
        private string reportDerivedTypeGuidField;
        
        private int saveOptionField;

        private bool saveOptionFieldSpecified;
        
        private int scheduleIdField;

        private bool scheduleIdFieldSpecified;
        
        private bool sendEmptyReportField;

        private bool sendEmptyReportFieldSpecified;
        
        private string uNCPathField;
        
        private string userNameField;
        
        private int zipFilesWhenSizeOverMBField;

        private bool zipFilesWhenSizeOverMBFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string AbsoluteURI {
            get {
                return this.absoluteURIField;
            }
            set {
                this.absoluteURIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<bool> AltaVexCSV {
            get {
                return this.altaVexCSVField;
            }
            set {
                this.altaVexCSVField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AltaVexCSVSpecified {
            get {
                return this.altaVexCSVFieldSpecified;
            }
            set {
                this.altaVexCSVFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool AltaVexExportEnable {
            get {
                return this.altaVexExportEnableField;
            }
            set {
                this.altaVexExportEnableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AltaVexExportEnableSpecified {
            get {
                return this.altaVexExportEnableFieldSpecified;
            }
            set {
                this.altaVexExportEnableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<bool> AltaVexHtm {
            get {
                return this.altaVexHtmField;
            }
            set {
                this.altaVexHtmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AltaVexHtmSpecified {
            get {
                return this.altaVexHtmFieldSpecified;
            }
            set {
                this.altaVexHtmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<int> AltaVexSavedreportId {
            get {
                return this.altaVexSavedreportIdField;
            }
            set {
                this.altaVexSavedreportIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AltaVexSavedreportIdSpecified {
            get {
                return this.altaVexSavedreportIdFieldSpecified;
            }
            set {
                this.altaVexSavedreportIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool CombineHtmFiles {
            get {
                return this.combineHtmFilesField;
            }
            set {
                this.combineHtmFilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CombineHtmFilesSpecified {
            get {
                return this.combineHtmFilesFieldSpecified;
            }
            set {
                this.combineHtmFilesFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int CommandObjectId {
            get {
                return this.commandObjectIdField;
            }
            set {
                this.commandObjectIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommandObjectIdSpecified {
            get {
                return this.commandObjectIdFieldSpecified;
            }
            set {
                this.commandObjectIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int CommandObjecttypeId {
            get {
                return this.commandObjecttypeIdField;
            }
            set {
                this.commandObjecttypeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommandObjecttypeIdSpecified {
            get {
                return this.commandObjecttypeIdFieldSpecified;
            }
            set {
                this.commandObjecttypeIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] EmailBlocIds {
            get {
                return this.emailBlocIdsField;
            }
            set {
                this.emailBlocIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int EmailEnabled {
            get {
                return this.emailEnabledField;
            }
            set {
                this.emailEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmailEnabledSpecified {
            get {
                return this.emailEnabledFieldSpecified;
            }
            set {
                this.emailEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int EmailedObjectCommandobjectId {
            get {
                return this.emailedObjectCommandobjectIdField;
            }
            set {
                this.emailedObjectCommandobjectIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmailedObjectCommandobjectIdSpecified {
            get {
                return this.emailedObjectCommandobjectIdFieldSpecified;
            }
            set {
                this.emailedObjectCommandobjectIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true, Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] EmailedObjectCommandobjectIds {
            get {
                return this.emailedObjectCommandobjectIdsField;
            }
            set {
                this.emailedObjectCommandobjectIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string EmailingScheduleName {
            get {
                return this.emailingScheduleNameField;
            }
            set {
                this.emailingScheduleNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public string Emails {
            get {
                return this.emailsField;
            }
            set {
                this.emailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public string EmailsMessage {
            get {
                return this.emailsMessageField;
            }
            set {
                this.emailsMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public string EmailsSubject {
            get {
                return this.emailsSubjectField;
            }
            set {
                this.emailsSubjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int ExportEnabled {
            get {
                return this.exportEnabledField;
            }
            set {
                this.exportEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportEnabledSpecified {
            get {
                return this.exportEnabledFieldSpecified;
            }
            set {
                this.exportEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public System.Nullable<int> ExportProviderEnabled {
            get {
                return this.exportProviderEnabledField;
            }
            set {
                this.exportProviderEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportProviderEnabledSpecified {
            get {
                return this.exportProviderEnabledFieldSpecified;
            }
            set {
                this.exportProviderEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public string FileTypes {
            get {
                return this.fileTypesField;
            }
            set {
                this.fileTypesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool IncludeCriteria {
            get {
                return this.includeCriteriaField;
            }
            set {
                this.includeCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeCriteriaSpecified {
            get {
                return this.includeCriteriaFieldSpecified;
            }
            set {
                this.includeCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public bool IncludeEmailBlocNameInSubject {
            get {
                return this.includeEmailBlocNameInSubjectField;
            }
            set {
                this.includeEmailBlocNameInSubjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeEmailBlocNameInSubjectSpecified {
            get {
                return this.includeEmailBlocNameInSubjectFieldSpecified;
            }
            set {
                this.includeEmailBlocNameInSubjectFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool IncludeReportDescription {
            get {
                return this.includeReportDescriptionField;
            }
            set {
                this.includeReportDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeReportDescriptionSpecified {
            get {
                return this.includeReportDescriptionFieldSpecified;
            }
            set {
                this.includeReportDescriptionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool IncludeReportURL {
            get {
                return this.includeReportURLField;
            }
            set {
                this.includeReportURLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeReportURLSpecified {
            get {
                return this.includeReportURLFieldSpecified;
            }
            set {
                this.includeReportURLFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public int ObladexCacheEnabled {
            get {
                return this.obladexCacheEnabledField;
            }
            set {
                this.obladexCacheEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObladexCacheEnabledSpecified {
            get {
                return this.obladexCacheEnabledFieldSpecified;
            }
            set {
                this.obladexCacheEnabledFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public string PersonalizationSid {
            get {
                return this.personalizationSidField;
            }
            set {
                this.personalizationSidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string ReportDerivedTypeGuid {
            get {
                return this.reportDerivedTypeGuidField;
            }
            set {
                this.reportDerivedTypeGuidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public int SaveOption {
            get {
                return this.saveOptionField;
            }
            set {
                this.saveOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaveOptionSpecified {
            get {
                return this.saveOptionFieldSpecified;
            }
            set {
                this.saveOptionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public int ScheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScheduleIdSpecified {
            get {
                return this.scheduleIdFieldSpecified;
            }
            set {
                this.scheduleIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool SendEmptyReport {
            get {
                return this.sendEmptyReportField;
            }
            set {
                this.sendEmptyReportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SendEmptyReportSpecified {
            get {
                return this.sendEmptyReportFieldSpecified;
            }
            set {
                this.sendEmptyReportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=29)]
        public string UNCPath {
            get {
                return this.uNCPathField;
            }
            set {
                this.uNCPathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=30)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public int ZipFilesWhenSizeOverMB {
            get {
                return this.zipFilesWhenSizeOverMBField;
            }
            set {
                this.zipFilesWhenSizeOverMBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZipFilesWhenSizeOverMBSpecified {
            get {
                return this.zipFilesWhenSizeOverMBFieldSpecified;
            }
            set {
                this.zipFilesWhenSizeOverMBFieldSpecified = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetEmailingSchedule", WrapperNamespace="", IsWrapped=true)]
    public partial class SetEmailingScheduleRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AppServerReference.EmailingSchedule emailingSchedule;
        
        public SetEmailingScheduleRequest() {
        }
        
        public SetEmailingScheduleRequest(AppServerReference.EmailingSchedule emailingSchedule) {
            this.emailingSchedule = emailingSchedule;
        }
    }
}
