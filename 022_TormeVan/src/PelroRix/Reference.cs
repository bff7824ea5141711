namespace TormeVan.PelroRix {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TicketingInstanceApiConnection", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    public class TicketingInstanceApiConnection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? APIPortNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AllowCloseIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SelrifenIdFieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SelrifenIdPrefixField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ClientIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CloseCodesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? ConditionCloseIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomEndLineCharacterField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomEndPointField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? DefaultImpactField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? DefaultUrgencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionFieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DisplayNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? FailureThresholdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? InstanceIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstanceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InstanceStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsHTTPSField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsOAuthField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastCheckDateTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? MaxNumFailuresDetailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? PortNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrimaryAffectedServiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrivateKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProxyServerHostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProxyServerPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PublicKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResolutionCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResolutionFieldsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResolutionNoteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RetryIntervalField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RetryRequestField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SecurityProtocolField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StateCloseIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StateOpenIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatesCodesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatesListAllowCloseIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? SuccessBackupDaysCloseIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? SuccessBackupHoursCloseIncidentField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SyncWithIncidentSystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TableNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TableNameSchemaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TypeIntegrationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UTCTimeZoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UseProxyServerField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameOpenIncidentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserSysIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserSysIdOpenIncidentField;
        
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
        public int? APIPortNumber {
            get {
                return this.APIPortNumberField;
            }
            set {
                if ((this.APIPortNumberField.Equals(value) != true)) {
                    this.APIPortNumberField = value;
                    this.RaisePropertyChanged("APIPortNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AllowCloseIncident {
            get {
                return this.AllowCloseIncidentField;
            }
            set {

                if ((this.AllowCloseIncidentField.Equals(value) != true))
                {
                    this.AllowCloseIncidentField = value;
                    this.RaisePropertyChanged("AllowCloseIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelrifenIdFieldName {
            get {
                return this.SelrifenIdFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SelrifenIdFieldNameField, value) != true)) {
                    this.SelrifenIdFieldNameField = value;
                    this.RaisePropertyChanged("SelrifenIdFieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SelrifenIdPrefix {
            get {
                return this.SelrifenIdPrefixField;
            }
            set {
                if ((object.ReferenceEquals(this.SelrifenIdPrefixField, value) != true)) {
                    this.SelrifenIdPrefixField = value;
                    this.RaisePropertyChanged("SelrifenIdPrefix");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientId {
            get {
                return this.ClientIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientIdField, value) != true)) {
                    this.ClientIdField = value;
                    this.RaisePropertyChanged("ClientId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CloseCodes {
            get {
                return this.CloseCodesField;
            }
            set {
                if ((object.ReferenceEquals(this.CloseCodesField, value) != true)) {
                    this.CloseCodesField = value;
                    this.RaisePropertyChanged("CloseCodes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyId {
            get {
                return this.CompanyIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyIdField, value) != true)) {
                    this.CompanyIdField = value;
                    this.RaisePropertyChanged("CompanyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyName {
            get {
                return this.CompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyNameField, value) != true)) {
                    this.CompanyNameField = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ConditionCloseIncident {
            get {
                return this.ConditionCloseIncidentField;
            }
            set {
                if ((this.ConditionCloseIncidentField.Equals(value) != true)) {
                    this.ConditionCloseIncidentField = value;
                    this.RaisePropertyChanged("ConditionCloseIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomEndLineCharacter {
            get {
                return this.CustomEndLineCharacterField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomEndLineCharacterField, value) != true)) {
                    this.CustomEndLineCharacterField = value;
                    this.RaisePropertyChanged("CustomEndLineCharacter");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomEndPoint {
            get {
                return this.CustomEndPointField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomEndPointField, value) != true)) {
                    this.CustomEndPointField = value;
                    this.RaisePropertyChanged("CustomEndPoint");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? DefaultImpact {
            get {
                return this.DefaultImpactField;
            }
            set {
                if ((this.DefaultImpactField.Equals(value) != true)) {
                    this.DefaultImpactField = value;
                    this.RaisePropertyChanged("DefaultImpact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? DefaultUrgency
        {
            get {
                return this.DefaultUrgencyField;
            }
            set {
                if ((this.DefaultUrgencyField.Equals(value) != true)) {
                    this.DefaultUrgencyField = value;
                    this.RaisePropertyChanged("DefaultUrgency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DescriptionFieldName {
            get {
                return this.DescriptionFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionFieldNameField, value) != true)) {
                    this.DescriptionFieldNameField = value;
                    this.RaisePropertyChanged("DescriptionFieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayNameField, value) != true)) {
                    this.DisplayNameField = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? FailureThreshold {
            get {
                return this.FailureThresholdField;
            }
            set {
                if ((this.FailureThresholdField.Equals(value) != true)) {
                    this.FailureThresholdField = value;
                    this.RaisePropertyChanged("FailureThreshold");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? InstanceId {
            get {
                return this.InstanceIdField;
            }
            set {
                if ((this.InstanceIdField.Equals(value) != true)) {
                    this.InstanceIdField = value;
                    this.RaisePropertyChanged("InstanceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceName {
            get {
                return this.InstanceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceNameField, value) != true)) {
                    this.InstanceNameField = value;
                    this.RaisePropertyChanged("InstanceName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InstanceStatus {
            get {
                return this.InstanceStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.InstanceStatusField, value) != true)) {
                    this.InstanceStatusField = value;
                    this.RaisePropertyChanged("InstanceStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHTTPS {
            get {
                return this.IsHTTPSField;
            }
            set {
                if ((this.IsHTTPSField.Equals(value) != true)) {
                    this.IsHTTPSField = value;
                    this.RaisePropertyChanged("IsHTTPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsOAuth {
            get {
                return this.IsOAuthField;
            }
            set {
                if ((this.IsOAuthField.Equals(value) != true)) {
                    this.IsOAuthField = value;
                    this.RaisePropertyChanged("IsOAuth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastCheckDateTime {
            get {
                return this.LastCheckDateTimeField;
            }
            set {
                if ((this.LastCheckDateTimeField.Equals(value) != true)) {
                    this.LastCheckDateTimeField = value;
                    this.RaisePropertyChanged("LastCheckDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? MaxNumFailuresDetail {
            get {
                return this.MaxNumFailuresDetailField;
            }
            set {
                if ((this.MaxNumFailuresDetailField.Equals(value) != true)) {
                    this.MaxNumFailuresDetailField = value;
                    this.RaisePropertyChanged("MaxNumFailuresDetail");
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
        public int? PortNumber {
            get {
                return this.PortNumberField;
            }
            set {
                if ((this.PortNumberField.Equals(value) != true)) {
                    this.PortNumberField = value;
                    this.RaisePropertyChanged("PortNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrimaryAffectedService {
            get {
                return this.PrimaryAffectedServiceField;
            }
            set {
                if ((object.ReferenceEquals(this.PrimaryAffectedServiceField, value) != true)) {
                    this.PrimaryAffectedServiceField = value;
                    this.RaisePropertyChanged("PrimaryAffectedService");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrivateKey {
            get {
                return this.PrivateKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.PrivateKeyField, value) != true)) {
                    this.PrivateKeyField = value;
                    this.RaisePropertyChanged("PrivateKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProxyServerHost {
            get {
                return this.ProxyServerHostField;
            }
            set {
                if ((object.ReferenceEquals(this.ProxyServerHostField, value) != true)) {
                    this.ProxyServerHostField = value;
                    this.RaisePropertyChanged("ProxyServerHost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProxyServerPort {
            get {
                return this.ProxyServerPortField;
            }
            set {
                if ((object.ReferenceEquals(this.ProxyServerPortField, value) != true)) {
                    this.ProxyServerPortField = value;
                    this.RaisePropertyChanged("ProxyServerPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PublicKey {
            get {
                return this.PublicKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.PublicKeyField, value) != true)) {
                    this.PublicKeyField = value;
                    this.RaisePropertyChanged("PublicKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResolutionCode {
            get {
                return this.ResolutionCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ResolutionCodeField, value) != true)) {
                    this.ResolutionCodeField = value;
                    this.RaisePropertyChanged("ResolutionCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResolutionFields {
            get {
                return this.ResolutionFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.ResolutionFieldsField, value) != true)) {
                    this.ResolutionFieldsField = value;
                    this.RaisePropertyChanged("ResolutionFields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResolutionNote {
            get {
                return this.ResolutionNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.ResolutionNoteField, value) != true)) {
                    this.ResolutionNoteField = value;
                    this.RaisePropertyChanged("ResolutionNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetryInterval {
            get {
                return this.RetryIntervalField;
            }
            set {
                if ((this.RetryIntervalField.Equals(value) != true)) {
                    this.RetryIntervalField = value;
                    this.RaisePropertyChanged("RetryInterval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RetryRequest {
            get {
                return this.RetryRequestField;
            }
            set {
                if ((this.RetryRequestField.Equals(value) != true)) {
                    this.RetryRequestField = value;
                    this.RaisePropertyChanged("RetryRequest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SecurityProtocol {
            get {
                return this.SecurityProtocolField;
            }
            set {
                if ((this.SecurityProtocolField.Equals(value) != true)) {
                    this.SecurityProtocolField = value;
                    this.RaisePropertyChanged("SecurityProtocol");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StateCloseIncident {
            get {
                return this.StateCloseIncidentField;
            }
            set {
                if ((object.ReferenceEquals(this.StateCloseIncidentField, value) != true)) {
                    this.StateCloseIncidentField = value;
                    this.RaisePropertyChanged("StateCloseIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StateOpenIncident {
            get {
                return this.StateOpenIncidentField;
            }
            set {
                if ((object.ReferenceEquals(this.StateOpenIncidentField, value) != true)) {
                    this.StateOpenIncidentField = value;
                    this.RaisePropertyChanged("StateOpenIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatesCodes {
            get {
                return this.StatesCodesField;
            }
            set {
                if ((object.ReferenceEquals(this.StatesCodesField, value) != true)) {
                    this.StatesCodesField = value;
                    this.RaisePropertyChanged("StatesCodes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatesListAllowCloseIncident {
            get {
                return this.StatesListAllowCloseIncidentField;
            }
            set {
                if ((object.ReferenceEquals(this.StatesListAllowCloseIncidentField, value) != true)) {
                    this.StatesListAllowCloseIncidentField = value;
                    this.RaisePropertyChanged("StatesListAllowCloseIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? SuccessBackupDaysCloseIncident {
            get {
                return this.SuccessBackupDaysCloseIncidentField;
            }
            set {
                if ((this.SuccessBackupDaysCloseIncidentField.Equals(value) != true)) {
                    this.SuccessBackupDaysCloseIncidentField = value;
                    this.RaisePropertyChanged("SuccessBackupDaysCloseIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? SuccessBackupHoursCloseIncident {
            get {
                return this.SuccessBackupHoursCloseIncidentField;
            }
            set {
                if ((this.SuccessBackupHoursCloseIncidentField.Equals(value) != true)) {
                    this.SuccessBackupHoursCloseIncidentField = value;
                    this.RaisePropertyChanged("SuccessBackupHoursCloseIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SyncWithIncidentSystem {
            get {
                return this.SyncWithIncidentSystemField;
            }
            set {
                if ((this.SyncWithIncidentSystemField.Equals(value) != true)) {
                    this.SyncWithIncidentSystemField = value;
                    this.RaisePropertyChanged("SyncWithIncidentSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TableName {
            get {
                return this.TableNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TableNameField, value) != true)) {
                    this.TableNameField = value;
                    this.RaisePropertyChanged("TableName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TableNameSchema {
            get {
                return this.TableNameSchemaField;
            }
            set {
                if ((object.ReferenceEquals(this.TableNameSchemaField, value) != true)) {
                    this.TableNameSchemaField = value;
                    this.RaisePropertyChanged("TableNameSchema");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TypeIntegration {
            get {
                return this.TypeIntegrationField;
            }
            set {
                if ((this.TypeIntegrationField.Equals(value) != true)) {
                    this.TypeIntegrationField = value;
                    this.RaisePropertyChanged("TypeIntegration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UTCTimeZone {
            get {
                return this.UTCTimeZoneField;
            }
            set {
                if ((this.UTCTimeZoneField.Equals(value) != true)) {
                    this.UTCTimeZoneField = value;
                    this.RaisePropertyChanged("UTCTimeZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UseProxyServer {
            get {
                return this.UseProxyServerField;
            }
            set {
                if ((this.UseProxyServerField.Equals(value) != true)) {
                    this.UseProxyServerField = value;
                    this.RaisePropertyChanged("UseProxyServer");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserNameOpenIncident {
            get {
                return this.UserNameOpenIncidentField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameOpenIncidentField, value) != true)) {
                    this.UserNameOpenIncidentField = value;
                    this.RaisePropertyChanged("UserNameOpenIncident");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserSysId {
            get {
                return this.UserSysIdField;
            }
            set {
                if ((object.ReferenceEquals(this.UserSysIdField, value) != true)) {
                    this.UserSysIdField = value;
                    this.RaisePropertyChanged("UserSysId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserSysIdOpenIncident {
            get {
                return this.UserSysIdOpenIncidentField;
            }
            set {
                if ((object.ReferenceEquals(this.UserSysIdOpenIncidentField, value) != true)) {
                    this.UserSysIdOpenIncidentField = value;
                    this.RaisePropertyChanged("UserSysIdOpenIncident");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="TicketingIncidentCustomField", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    public class TicketingIncidentCustomField : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AlertConfigIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FieldTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SnFieldLabelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SnFieldNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueToPopulateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ZonetypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZonetypeNameField;
        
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
        public int AlertConfigId {
            get {
                return this.AlertConfigIdField;
            }
            set {
                if ((this.AlertConfigIdField.Equals(value) != true)) {
                    this.AlertConfigIdField = value;
                    this.RaisePropertyChanged("AlertConfigId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldType {
            get {
                return this.FieldTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.FieldTypeField, value) != true)) {
                    this.FieldTypeField = value;
                    this.RaisePropertyChanged("FieldType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SnFieldLabel {
            get {
                return this.SnFieldLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.SnFieldLabelField, value) != true)) {
                    this.SnFieldLabelField = value;
                    this.RaisePropertyChanged("SnFieldLabel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SnFieldName {
            get {
                return this.SnFieldNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SnFieldNameField, value) != true)) {
                    this.SnFieldNameField = value;
                    this.RaisePropertyChanged("SnFieldName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueToPopulate {
            get {
                return this.ValueToPopulateField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueToPopulateField, value) != true)) {
                    this.ValueToPopulateField = value;
                    this.RaisePropertyChanged("ValueToPopulate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ZonetypeId {
            get {
                return this.ZonetypeIdField;
            }
            set {
                if ((this.ZonetypeIdField.Equals(value) != true)) {
                    this.ZonetypeIdField = value;
                    this.RaisePropertyChanged("ZonetypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZonetypeName {
            get {
                return this.ZonetypeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ZonetypeNameField, value) != true)) {
                    this.ZonetypeNameField = value;
                    this.RaisePropertyChanged("ZonetypeName");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="TypeIntegrationTicketingSystem", Namespace="http://schemas.datacontract.org/2004/07/Entities")]
    [System.SerializableAttribute()]
    public class TypeIntegrationTicketingSystem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string APIURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Description_TicketingsystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HyperlinkSystemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SchemaURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int? Typeintegration_idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Typeintegration_nameField;
        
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
        public string APIURL {
            get {
                return this.APIURLField;
            }
            set {
                if ((object.ReferenceEquals(this.APIURLField, value) != true)) {
                    this.APIURLField = value;
                    this.RaisePropertyChanged("APIURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description_Ticketingsystem {
            get {
                return this.Description_TicketingsystemField;
            }
            set {
                if ((object.ReferenceEquals(this.Description_TicketingsystemField, value) != true)) {
                    this.Description_TicketingsystemField = value;
                    this.RaisePropertyChanged("Description_Ticketingsystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HyperlinkSystem {
            get {
                return this.HyperlinkSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.HyperlinkSystemField, value) != true)) {
                    this.HyperlinkSystemField = value;
                    this.RaisePropertyChanged("HyperlinkSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SchemaURL {
            get {
                return this.SchemaURLField;
            }
            set {
                if ((object.ReferenceEquals(this.SchemaURLField, value) != true)) {
                    this.SchemaURLField = value;
                    this.RaisePropertyChanged("SchemaURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? Typeintegration_id {
            get {
                return this.Typeintegration_idField;
            }
            set {
                if ((this.Typeintegration_idField.Equals(value) != true)) {
                    this.Typeintegration_idField = value;
                    this.RaisePropertyChanged("Typeintegration_id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Typeintegration_name {
            get {
                return this.Typeintegration_nameField;
            }
            set {
                if ((object.ReferenceEquals(this.Typeintegration_nameField, value) != true)) {
                    this.Typeintegration_nameField = value;
                    this.RaisePropertyChanged("Typeintegration_name");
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
