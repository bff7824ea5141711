// Members of the Server1 data and message types that this project's callers read or set, written from those
// callers (controllers, Bll, Dal, DUS module). The server writes its types with the DataContractSerializer: each
// in the namespace of its CLR namespace (http://schemas.datacontract.org/2004/07/<namespace>), members in it.
#nullable disable
namespace AppServerReference {
    using System.ServiceModel;
    using System.Xml.Linq;

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class Server {
        public string FqName { get; set; }
        public int? Id { get; set; }
        public int? ProductId { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class BackupProduct {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string PropertiesSchema { get; set; }
    }

    // Members in the order the server's serializer reads them (by name).
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class SupportTicket {
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 0)] public string Description { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 1)] public string FileList { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 2)] public int? Id { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 3)] public string IssueDateString { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 4)] public System.DateTime? IssueDateTime { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 5)] public byte IssueSeverity { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 6)] public byte IssueStatus { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 7)] public string IssueTimeString { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 8)] public byte IssueType { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 9)] public string Subject { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 10)] public string SupportTicketLink { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 11)] public string SupportTicketNumber { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 12)] public string SupportUserName { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 13)] public string UserSid { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities.AwsMetering")]
    public partial class AwsMeteringStatus {
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 0)] public int? ConsecutiveFailures { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 1)] public string LicenseKey { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 2)] public System.DateTime? StartDatetime { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    public partial class Client {
        public int ID { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
    public partial class ReportData {
        public ArrayOfXElement DataSet { get; set; }
    }

    /// <summary>The content of a DataSet as the server writes it (its schema, then its diffgram), element by element.</summary>
    public partial class ArrayOfXElement : System.Xml.Serialization.IXmlSerializable {
        public System.Collections.Generic.List<XElement> Nodes { get; set; } = new();

        public System.Xml.Schema.XmlSchema GetSchema() => null;

        public void ReadXml(System.Xml.XmlReader reader) {
            if (reader.IsEmptyElement) { reader.Read(); return; }
            reader.ReadStartElement();
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement) {
                if (reader.NodeType == System.Xml.XmlNodeType.Element) Nodes.Add((XElement)XNode.ReadFrom(reader));
                else reader.Read();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            foreach (XElement node in Nodes) node.WriteTo(writer);
        }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public partial class ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType {
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 0)] public object Key { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true, Order = 1)] public object Value { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public partial class ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e {
        public string Key { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public QueryCriteriaItem Value { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public partial class ArrayOfKeyValueOfguidstringKeyValueOfguidstring {
        public System.Guid Key { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Value { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public partial class ArrayOfKeyValueOfstringArrayOfintty7Ep6D1KeyValueOfstringArrayOfintty7Ep6D1 {
        public string Key { get; set; }
        [System.Xml.Serialization.XmlArray(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItem("int")]
        public int[] Value { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
    public partial class ArrayOfKeyValueOfstringArrayOfAssignedItemMIK_P8A7eKeyValueOfstringArrayOfAssignedItemMIK_P8A7e {
        public string Key { get; set; }
        [System.Xml.Serialization.XmlArray(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        public AssignedItem[] Value { get; set; }
    }

    // checkedState: the name of the server's Common.Enums.ECheckedState value.
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class AssignedItem {
        public int Id { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Name { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public int? ParentId { get; set; }
        public string checkedState { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/System.Collections.Generic")]
    public partial class KeyValuePairOfstringstring {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string key { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string value { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class QueryCriteriaItem {
        [System.Xml.Serialization.XmlArray(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItem("string", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] DisplayValues { get; set; }
        public bool IsNegated { get; set; }
        public bool IsTextFilter { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Name { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Qualifier { get; set; }
        public bool UseCsv { get; set; }
        [System.Xml.Serialization.XmlArray(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItem("anyType", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public object[] Values { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class TypeIntegrationTicketingSystem {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string APIURL { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Description_Ticketingsystem { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string HyperlinkSystem { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string SchemaURL { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public int? Typeintegration_id { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Typeintegration_name { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class TicketingTableFieldLabelName {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string FieldLabel { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string FieldName { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string JsonDateFormat { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string OperationType { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string SelrifenFieldName { get; set; }
    }

    // The ticketing system's choices (Entities.TicketingSystem): an id and its label.
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
    public partial class IncidentImpact {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Description { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Id { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
    public partial class IncidentUrgency {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Description { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Id { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
    public partial class IncidentState {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Description { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Id { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
    public partial class IncidentResolutionCode {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Description { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Id { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class AlertConfig {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string AbsoluteURI { get; set; }
        public int AlertConfigId { get; set; }
        public int AlertConfigTypeId { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string AlertEmailMessage { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string AlertEmails { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string AlertName { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string AlertPropertiesXml { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string CalculationType { get; set; }
        public System.DateTime DateCreated { get; set; }
        public System.DateTime DateUpdated { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public int? DefaultImpact { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public int? DefaultUrgency { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string DetailsForWorknotes { get; set; }
        public bool EmailWhenOpenTicketFails { get; set; }
        public bool Enabled { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string FileTypes { get; set; }
        public System.DateTime LatestCompletiondateUtc { get; set; }
        public bool OnlyAlertNoData { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public int? OutcomeTypeId { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string RunAsUser { get; set; }
        public int SavedReportId { get; set; }
        public int SignalIfLessThanCount { get; set; }
        public int SignalIfMoreThanCount { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public int? SnowInstanceId { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string TicketTemplatesXml { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string UserName { get; set; }
        public bool WriteToEventViewer { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class SalesforceAccountUsersInfo {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string ErrorMessage { get; set; }
        [System.Xml.Serialization.XmlArray(IsNullable = true)] public SalesforceUserInfo[] Users { get; set; }
    }

    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
    public partial class SalesforceUserInfo {
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Id { get; set; }
        [System.Xml.Serialization.XmlElement(IsNullable = true)] public string Username { get; set; }
    }

    public partial class CanRequestFeedbackResponse {
        [MessageBodyMember(Namespace = "", Order = 1)] public bool IsOOBE { get; set; }
        [MessageBodyMember(Namespace = "", Order = 2)] public bool IsTimeToPrompt { get; set; }
        public bool Result { get => CanRequestFeedbackResult; set => CanRequestFeedbackResult = value; }
    }
    // The server's operations of these replies are void: a reply (not a fault) is their success.
    public partial class UserProvidedFeedbackResponse { public bool Result { get; set; } = true; }
    public partial class UserDismissedFeedbackResponse { public bool Result { get; set; } = true; }
    public partial class LogHelpButtonClickResponse { public bool Result { get; set; } = true; }

    public partial class AddAwsMeteringStatusResponse { public EDBResult Result { get => AddAwsMeteringStatusResult; set => AddAwsMeteringStatusResult = value; } }
    public partial class GetLastestAwsMeteringStatusResponse {
        public AwsMeteringStatus AwsResponse { get => GetLastestAwsMeteringStatusResult; set => GetLastestAwsMeteringStatusResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public int count { get; set; }
    }

    public partial class LaunchRenraVoForExeResponse {
        public int Result { get => LaunchRenraVoForExeResult; set => LaunchRenraVoForExeResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public string Error { get; set; }
    }
    // The server returns the files as one zip stream, which crosses the wire as base64 in the result element.
    public partial class GetSelectedDebugFilesResponse { [MessageBodyMember(Name = "GetSelectedDebugFilesResult", Namespace = "", Order = 0)] public byte[] DebugFiles { get; set; } }
    public partial class GetConfigParamForSupportResponse { public string Param { get => GetConfigParamForSupportResult; set => GetConfigParamForSupportResult = value; } }
    public partial class SaveSupportTicketResponse { public int Result { get => SaveSupportTicketResult; set => SaveSupportTicketResult = value; } }
    public partial class GetSupportTicketByIdResponse { public SupportTicket supportTicket { get => GetSupportTicketByIdResult; set => GetSupportTicketByIdResult = value; } }

    public partial class GetTicketingInstanceByIdResponse { public TicketingInstanceApiConnection Instance { get => GetTicketingInstanceByIdResult; set => GetTicketingInstanceByIdResult = value; } }
    public partial class UpdateTicketingInstanceResponse {
        [MessageBodyMember(Namespace = "", Order = 1)] public bool Result { get; set; }
        public int Id { get => UpdateTicketingInstanceResult; set => UpdateTicketingInstanceResult = value; }
    }
    public partial class DeleteTicketingInstancesResponse { public bool Result { get; set; } = true; }
    public partial class TestTicketingConnectionResponse {
        public string Result { get => TestTicketingConnectionResult; set => TestTicketingConnectionResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public string Message { get; set; }
    }
    public partial class TestCreateIncidentResponse {
        public string Result { get => TestCreateIncidentResult; set => TestCreateIncidentResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public string Message { get; set; }
    }
    public partial class TestCreateIncidentFromStaticFieldsResponse {
        public string Result { get => TestCreateIncidentFromStaticFieldsResult; set => TestCreateIncidentFromStaticFieldsResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public string Message { get; set; }
    }
    public partial class GetAllActiveTicketingInstancesResponse { public TicketingInstanceApiConnection[] Instances { get => GetAllActiveTicketingInstancesResult; set => GetAllActiveTicketingInstancesResult = value; } }
    public partial class GetListTypeIntegrationTicketingSystemResponse { public TypeIntegrationTicketingSystem[] Integrations { get => GetListTypeIntegrationTicketingSystemResult; set => GetListTypeIntegrationTicketingSystemResult = value; } }
    public partial class GetTypeIntegrationTicketingSystemByIdResponse { public TypeIntegrationTicketingSystem Integration { get => GetTypeIntegrationTicketingSystemByIdResult; set => GetTypeIntegrationTicketingSystemByIdResult = value; } }
    public partial class GetIncidentImpactsResponse { public IncidentImpact[] impacts { get => GetIncidentImpactsResult; set => GetIncidentImpactsResult = value; } }
    public partial class GetIncidentUrgenciesResponse { public IncidentUrgency[] urgencies { get => GetIncidentUrgenciesResult; set => GetIncidentUrgenciesResult = value; } }
    public partial class GetIncidentFieldsForInstanceResponse { public TicketingTableFieldLabelName[] customfields { get => GetIncidentFieldsForInstanceResult; set => GetIncidentFieldsForInstanceResult = value; } }
    public partial class GetCustomIncidentFieldsForAlertConfigResponse { public TicketingIncidentCustomField[] customfields { get => GetCustomIncidentFieldsForAlertConfigResult; set => GetCustomIncidentFieldsForAlertConfigResult = value; } }
    public partial class GetIncidentResolutionCodesResponse { public IncidentResolutionCode[] codes { get => GetIncidentResolutionCodesResult; set => GetIncidentResolutionCodesResult = value; } }
    public partial class GetIncidentStatesResponse {
        public IncidentState[] states { get => GetIncidentStatesResult; set => GetIncidentStatesResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public string closedStateName { get; set; }
    }
    public partial class UmpSetCustomFieldAssignmentsByAlertConfigResponse { public bool Result { get; set; } = true; }

    public partial interface Server1 {
        [OperationContract(Action = "urn:Server1/CancelClientMappingTask", ReplyAction = "urn:Server1/CancelClientMappingTaskResponse")]
        System.Threading.Tasks.Task<EDBResult> CancelClientMappingTaskAsync(bool forceCancel);
    }

    public partial class ServerClient {
        /// <summary>Cancels the waiting client mapping tasks, and with forceCancel the running one too.</summary>
        public System.Threading.Tasks.Task<EDBResult> CancelClientMappingTaskAsync(bool forceCancel) {
            return base.Channel.CancelClientMappingTaskAsync(forceCancel);
        }
    }
}

namespace AppServerReference {
    // The client's endpoint configurations; the bindings and addresses are the ones AppServerClient names.
    public partial class ServerClient {
        public enum EndpointConfiguration {
            NetTcpBinding_Server,
            WSHttpBinding_Server,
        }

        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) =>
            Selrifen.WebApi.Services.AppServerClient.GetBinding(endpointConfiguration);

        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) =>
            Selrifen.WebApi.Services.AppServerClient.Address(endpointConfiguration);

        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);

        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials) =>
            serviceEndpoint.EndpointBehaviors.Add(new Selrifen.WebApi.Services.AppServerIdentity());
    }
}
