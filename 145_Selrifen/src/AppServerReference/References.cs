using System.Diagnostics;
using System.Xml.Serialization;

namespace AppServerReference
{
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "LogHelpButtonClick", WrapperNamespace = "", IsWrapped = true)]
    public partial class LogHelpButtonClickRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string currentReport;

        public LogHelpButtonClickRequest()
        {
        }

        public LogHelpButtonClickRequest(string currentReport)
        {
            this.currentReport = currentReport;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "LogHelpButtonClickResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class LogHelpButtonClickResponse
    {

        public LogHelpButtonClickResponse()
        {
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class TicketingInstanceApiConnection
    {
        private int? aPIPortNumberField;
        private bool aPIPortNumberFieldSpecified;
        private bool allowCloseIncidentField;
        private bool allowCloseIncidentFieldSpecified;
        private string selrifenIdFieldNameField;
        private string selrifenIdPrefixField;
        private string clientIdField;
        private string closeCodesField;
        private string companyIdField;
        private string companyNameField;
        private int? conditionCloseIncidentField;
        private bool conditionCloseIncidentFieldSpecified;
        private string customEndLineCharacterField;
        private string customEndPointField;
        private int? defaultImpactField;
        private bool defaultImpactFieldSpecified;
        private int? defaultUrgencyField;
        private bool defaultUrgencyFieldSpecified;
        private string descriptionFielNameField;
        private string displayNameField;
        private int? failureThresholdField;
        private bool failureThresholdFieldSpecified;
        private int? instanceIdField;
        private bool instanceIdFieldSpecified;
        private string instanceNameField;
        private string instanceStatusField;
        private bool isHTTPSField;
        private bool isHTTPSFieldSpecified;
        private bool isOAuthField;
        private bool isOAuthFieldSpecified;
        private System.DateTime lastCheckDateTimeField;
        private bool lastCheckDateTimeFieldSpecified;
        private int? maxNumFailuresDetailField;
        private bool maxNumFailuresDetailFieldSpecified;
        private string passwordField;
        private int? portNumberField;
        private bool portNumberFieldSpecified;
        private string primaryAffectedServiceField;
        private string privateKeyField;
        private string publicKeyField;
        private string resolutionCodeField;
        private string resolutionFieldsField;
        private string resolutionNoteField;
        private int retryIntervalField;
        private bool retryIntervalFieldSpecified;
        private int retryRequestField;
        private bool retryRequestFieldSpecified;
        private string stateCloseIncidentField;
        private string stateOpenIncidentField;
        private string statesCodesField;
        private string statesListAllowCloseIncidentField;
        private int? successBackupDaysCloseIncidentField;
        private bool successBackupDaysCloseIncidentFieldSpecified;
        private int? successBackupHoursCloseIncidentField;
        private bool successBackupHoursCloseIncidentFieldSpecified;
        private int syncWithIncidentSystemField;
        private bool syncWithIncidentSystemFieldSpecified;
        private string tableNameField;
        private string tableNameSchemaField;
        private int typeIntegrationField;
        private bool typeIntegrationFieldSpecified;
        private bool uTCTimeZoneField;
        private bool uTCTimeZoneFieldSpecified;
        private string userNameField;
        private string userNameOpenIncidentField;
        private string userSysIdField;
        private string userSysIdOpenIncidentField;

        [XmlElementAttribute(IsNullable = true)]
        public int? APIPortNumber
        {
            get
            {
                return this.aPIPortNumberField;
            }
            set
            {
                this.aPIPortNumberField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool APIPortNumberSpecified
        {
            get
            {
                return this.aPIPortNumberFieldSpecified;
            }
            set
            {
                this.aPIPortNumberFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public bool AllowCloseIncident
        {
            get
            {
                return this.allowCloseIncidentField;
            }
            set
            {
                this.allowCloseIncidentField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool AllowCloseIncidentSpecified
        {
            get
            {
                return this.allowCloseIncidentFieldSpecified;
            }
            set
            {
                this.allowCloseIncidentFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string ClientId
        {
            get
            {
                return this.clientIdField;
            }
            set
            {
                this.clientIdField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string CloseCodes
        {
            get
            {
                return this.closeCodesField;
            }
            set
            {
                this.closeCodesField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string CompanyId
        {
            get
            {
                return this.companyIdField;
            }
            set
            {
                this.companyIdField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string CompanyName
        {
            get
            {
                return this.companyNameField;
            }
            set
            {
                this.companyNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? ConditionCloseIncident
        {
            get
            {
                return this.conditionCloseIncidentField;
            }
            set
            {
                this.conditionCloseIncidentField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ConditionCloseIncidentSpecified
        {
            get
            {
                return this.conditionCloseIncidentFieldSpecified;
            }
            set
            {
                this.conditionCloseIncidentFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string CustomEndLineCharacter
        {
            get
            {
                return this.customEndLineCharacterField;
            }
            set
            {
                this.customEndLineCharacterField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string CustomEndPoint
        {
            get
            {
                return this.customEndPointField;
            }
            set
            {
                this.customEndPointField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? DefaultImpact
        {
            get
            {
                return this.defaultImpactField;
            }
            set
            {
                this.defaultImpactField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool DefaultImpactSpecified
        {
            get
            {
                return this.defaultImpactFieldSpecified;
            }
            set
            {
                this.defaultImpactFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? DefaultUrgency
        {
            get
            {
                return this.defaultUrgencyField;
            }
            set
            {
                this.defaultUrgencyField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool DefaultUrgencySpecified
        {
            get
            {
                return this.defaultUrgencyFieldSpecified;
            }
            set
            {
                this.defaultUrgencyFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string DescriptionFieldName
        {
            get
            {
                return this.descriptionFielNameField;
            }
            set
            {
                this.descriptionFielNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string DisplayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? FailureThreshold
        {
            get
            {
                return this.failureThresholdField;
            }
            set
            {
                this.failureThresholdField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool FailureThresholdSpecified
        {
            get
            {
                return this.failureThresholdFieldSpecified;
            }
            set
            {
                this.failureThresholdFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? InstanceId
        {
            get
            {
                return this.instanceIdField;
            }
            set
            {
                this.instanceIdField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool InstanceIdSpecified
        {
            get
            {
                return this.instanceIdFieldSpecified;
            }
            set
            {
                this.instanceIdFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string InstanceName
        {
            get
            {
                return this.instanceNameField;
            }
            set
            {
                this.instanceNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string InstanceStatus
        {
            get
            {
                return this.instanceStatusField;
            }
            set
            {
                this.instanceStatusField = value;
            }
        }

        [XmlElementAttribute()]
        public bool IsHTTPS
        {
            get
            {
                return this.isHTTPSField;
            }
            set
            {
                this.isHTTPSField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool IsHTTPSSpecified
        {
            get
            {
                return this.isHTTPSFieldSpecified;
            }
            set
            {
                this.isHTTPSFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public bool IsOAuth
        {
            get
            {
                return this.isOAuthField;
            }
            set
            {
                this.isOAuthField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool IsOAuthSpecified
        {
            get
            {
                return this.isOAuthFieldSpecified;
            }
            set
            {
                this.isOAuthFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public System.DateTime LastCheckDateTime
        {
            get
            {
                return this.lastCheckDateTimeField;
            }
            set
            {
                this.lastCheckDateTimeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool LastCheckDateTimeSpecified
        {
            get
            {
                return this.lastCheckDateTimeFieldSpecified;
            }
            set
            {
                this.lastCheckDateTimeFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? MaxNumFailuresDetail
        {
            get
            {
                return this.maxNumFailuresDetailField;
            }
            set
            {
                this.maxNumFailuresDetailField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool MaxNumFailuresDetailSpecified
        {
            get
            {
                return this.maxNumFailuresDetailFieldSpecified;
            }
            set
            {
                this.maxNumFailuresDetailFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? PortNumber
        {
            get
            {
                return this.portNumberField;
            }
            set
            {
                this.portNumberField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool PortNumberSpecified
        {
            get
            {
                return this.portNumberFieldSpecified;
            }
            set
            {
                this.portNumberFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string PrimaryAffectedService
        {
            get
            {
                return this.primaryAffectedServiceField;
            }
            set
            {
                this.primaryAffectedServiceField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string PrivateKey
        {
            get
            {
                return this.privateKeyField;
            }
            set
            {
                this.privateKeyField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string ProxyServerHost { get; set; }

        [XmlElementAttribute(IsNullable = true)]
        public string ProxyServerPort { get; set; }

        [XmlElementAttribute(IsNullable = true)]
        public string PublicKey
        {
            get
            {
                return this.publicKeyField;
            }
            set
            {
                this.publicKeyField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string ResolutionCode
        {
            get
            {
                return this.resolutionCodeField;
            }
            set
            {
                this.resolutionCodeField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string ResolutionFields
        {
            get
            {
                return this.resolutionFieldsField;
            }
            set
            {
                this.resolutionFieldsField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string ResolutionNote
        {
            get
            {
                return this.resolutionNoteField;
            }
            set
            {
                this.resolutionNoteField = value;
            }
        }

        [XmlElementAttribute()]
        public int RetryInterval
        {
            get
            {
                return this.retryIntervalField;
            }
            set
            {
                this.retryIntervalField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool RetryIntervalSpecified
        {
            get
            {
                return this.retryIntervalFieldSpecified;
            }
            set
            {
                this.retryIntervalFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public int RetryRequest
        {
            get
            {
                return this.retryRequestField;
            }
            set
            {
                this.retryRequestField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool RetryRequestSpecified
        {
            get
            {
                return this.retryRequestFieldSpecified;
            }
            set
            {
                this.retryRequestFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public int SecurityProtocol { get; set; }

        [XmlElementAttribute(IsNullable = true)]
        public string SelrifenIdFieldName
        {
            get
            {
                return this.selrifenIdFieldNameField;
            }
            set
            {
                this.selrifenIdFieldNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string SelrifenIdPrefix
        {
            get
            {
                return this.selrifenIdPrefixField;
            }
            set
            {
                this.selrifenIdPrefixField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string StateCloseIncident
        {
            get
            {
                return this.stateCloseIncidentField;
            }
            set
            {
                this.stateCloseIncidentField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string StateOpenIncident
        {
            get
            {
                return this.stateOpenIncidentField;
            }
            set
            {
                this.stateOpenIncidentField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string StatesCodes
        {
            get
            {
                return this.statesCodesField;
            }
            set
            {
                this.statesCodesField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string StatesListAllowCloseIncident
        {
            get
            {
                return this.statesListAllowCloseIncidentField;
            }
            set
            {
                this.statesListAllowCloseIncidentField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? SuccessBackupDaysCloseIncident
        {
            get
            {
                return this.successBackupDaysCloseIncidentField;
            }
            set
            {
                this.successBackupDaysCloseIncidentField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool SuccessBackupDaysCloseIncidentSpecified
        {
            get
            {
                return this.successBackupDaysCloseIncidentFieldSpecified;
            }
            set
            {
                this.successBackupDaysCloseIncidentFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public int? SuccessBackupHoursCloseIncident
        {
            get
            {
                return this.successBackupHoursCloseIncidentField;
            }
            set
            {
                this.successBackupHoursCloseIncidentField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool SuccessBackupHoursCloseIncidentSpecified
        {
            get
            {
                return this.successBackupHoursCloseIncidentFieldSpecified;
            }
            set
            {
                this.successBackupHoursCloseIncidentFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public int SyncWithIncidentSystem
        {
            get
            {
                return this.syncWithIncidentSystemField;
            }
            set
            {
                this.syncWithIncidentSystemField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool SyncWithIncidentSystemSpecified
        {
            get
            {
                return this.syncWithIncidentSystemFieldSpecified;
            }
            set
            {
                this.syncWithIncidentSystemFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string TableName
        {
            get
            {
                return this.tableNameField;
            }
            set
            {
                this.tableNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string TableNameSchema
        {
            get
            {
                return this.tableNameSchemaField;
            }
            set
            {
                this.tableNameSchemaField = value;
            }
        }

        [XmlElementAttribute()]
        public int TypeIntegration
        {
            get
            {
                return this.typeIntegrationField;
            }
            set
            {
                this.typeIntegrationField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TypeIntegrationSpecified
        {
            get
            {
                return this.typeIntegrationFieldSpecified;
            }
            set
            {
                this.typeIntegrationFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public bool UTCTimeZone
        {
            get
            {
                return this.uTCTimeZoneField;
            }
            set
            {
                this.uTCTimeZoneField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool UTCTimeZoneSpecified
        {
            get
            {
                return this.uTCTimeZoneFieldSpecified;
            }
            set
            {
                this.uTCTimeZoneFieldSpecified = value;
            }
        }

        [XmlElementAttribute()]
        public int UseProxyServer { get; set; }

        [XmlElementAttribute(IsNullable = true)]
        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string UserNameOpenIncident
        {
            get
            {
                return this.userNameOpenIncidentField;
            }
            set
            {
                this.userNameOpenIncidentField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string UserSysId
        {
            get
            {
                return this.userSysIdField;
            }
            set
            {
                this.userSysIdField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true)]
        public string UserSysIdOpenIncident
        {
            get
            {
                return this.userSysIdOpenIncidentField;
            }
            set
            {
                this.userSysIdOpenIncidentField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "TestTicketingConnection", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestTicketingConnectionRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public TicketingInstanceApiConnection SnowInstance;

        public TestTicketingConnectionRequest()
        {
        }

        public TestTicketingConnectionRequest(TicketingInstanceApiConnection SnowInstance)
        {
            this.SnowInstance = SnowInstance;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "TestTicketingConnectionResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestTicketingConnectionResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string TestTicketingConnectionResult;

        public TestTicketingConnectionResponse()
        {
        }

        public TestTicketingConnectionResponse(string TestTicketingConnectionResult)
        {
            this.TestTicketingConnectionResult = TestTicketingConnectionResult;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "TestCreateIncident", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestCreateIncidentRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public TicketingInstanceApiConnection SnowInstance;

        public TestCreateIncidentRequest()
        {
        }

        public TestCreateIncidentRequest(TicketingInstanceApiConnection SnowInstance)
        {
            this.SnowInstance = SnowInstance;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "TestCreateIncidentResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestCreateIncidentResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string TestCreateIncidentResult;

        public TestCreateIncidentResponse()
        {
        }

        public TestCreateIncidentResponse(string TestCreateIncidentResult)
        {
            this.TestCreateIncidentResult = TestCreateIncidentResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class TicketingIncidentCustomField
    {
        private int alertConfigIdField;
        private bool alertConfigIdFieldSpecified;
        private string fieldTypeField;
        private string snFieldLabelField;
        private string snFieldNameField;
        private string valueToPopulateField;
        private int zonetypeIdField;
        private bool zonetypeIdFieldSpecified;
        private string zonetypeNameField;

        [XmlElementAttribute(Order = 0)]
        public int AlertConfigId
        {
            get
            {
                return this.alertConfigIdField;
            }
            set
            {
                this.alertConfigIdField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool AlertConfigIdSpecified
        {
            get
            {
                return this.alertConfigIdFieldSpecified;
            }
            set
            {
                this.alertConfigIdFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 1)]
        public string FieldType
        {
            get
            {
                return this.fieldTypeField;
            }
            set
            {
                this.fieldTypeField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 2)]
        public string SnFieldLabel
        {
            get
            {
                return this.snFieldLabelField;
            }
            set
            {
                this.snFieldLabelField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 3)]
        public string SnFieldName
        {
            get
            {
                return this.snFieldNameField;
            }
            set
            {
                this.snFieldNameField = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 4)]
        public string ValueToPopulate
        {
            get
            {
                return this.valueToPopulateField;
            }
            set
            {
                this.valueToPopulateField = value;
            }
        }

        [XmlElementAttribute(Order = 5)]
        public int ZonetypeId
        {
            get
            {
                return this.zonetypeIdField;
            }
            set
            {
                this.zonetypeIdField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool ZonetypeIdSpecified
        {
            get
            {
                return this.zonetypeIdFieldSpecified;
            }
            set
            {
                this.zonetypeIdFieldSpecified = value;
            }
        }

        [XmlElementAttribute(IsNullable = true, Order = 6)]
        public string ZonetypeName
        {
            get
            {
                return this.zonetypeNameField;
            }
            set
            {
                this.zonetypeNameField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "TestCreateIncidentFromStaticFields", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestCreateIncidentFromStaticFieldsRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public TicketingInstanceApiConnection SnowInstance;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        public TicketingIncidentCustomField[] staticCustomFields;

        public TestCreateIncidentFromStaticFieldsRequest()
        {
        }

        public TestCreateIncidentFromStaticFieldsRequest(TicketingInstanceApiConnection SnowInstance, TicketingIncidentCustomField[] staticCustomFields)
        {
            this.SnowInstance = SnowInstance;
            this.staticCustomFields = staticCustomFields;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "TestCreateIncidentFromStaticFieldsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestCreateIncidentFromStaticFieldsResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string TestCreateIncidentFromStaticFieldsResult;

        public TestCreateIncidentFromStaticFieldsResponse()
        {
        }

        public TestCreateIncidentFromStaticFieldsResponse(string TestCreateIncidentFromStaticFieldsResult)
        {
            this.TestCreateIncidentFromStaticFieldsResult = TestCreateIncidentFromStaticFieldsResult;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllActiveTicketingInstances", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllActiveTicketingInstancesRequest
    {

        public GetAllActiveTicketingInstancesRequest()
        {
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllActiveTicketingInstancesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllActiveTicketingInstancesResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        public TicketingInstanceApiConnection[] GetAllActiveTicketingInstancesResult;

        public GetAllActiveTicketingInstancesResponse()
        {
        }

        public GetAllActiveTicketingInstancesResponse(TicketingInstanceApiConnection[] GetAllActiveTicketingInstancesResult)
        {
            this.GetAllActiveTicketingInstancesResult = GetAllActiveTicketingInstancesResult;
        }
    }

    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "GetTicketingInstanceById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTicketingInstanceByIdRequest
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        public int instanceId;

        public GetTicketingInstanceByIdRequest()
        {
        }

        public GetTicketingInstanceByIdRequest(int instanceId)
        {
            this.instanceId = instanceId;
        }
    }
}
