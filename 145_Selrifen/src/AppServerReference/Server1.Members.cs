// Members of the Server1 data and message types that this project's callers read or set, written from those
// callers (controllers, Bll, Dal, DUS module).
namespace AppServerReference {
    using System.ServiceModel;
    using System.Xml.Linq;

    public partial class Server {
        public int? Id { get; set; }
        public int? ProductId { get; set; }
        public string FqName { get; set; }
    }

    public partial class BackupProduct {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string PropertiesSchema { get; set; }
    }

    public partial class Client {
        public int ID { get; set; }
    }

    public partial class ReportData {
        public ArrayOfXElement DataSet { get; set; }
    }

    public partial class ArrayOfXElement {
        public System.Collections.Generic.List<XElement> Nodes { get; set; } = new();
    }

    public partial class ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType {
        public object Key { get; set; }
        public object Value { get; set; }
    }

    public partial class ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e {
        public string Key { get; set; }
        public QueryCriteriaItem Value { get; set; }
    }

    public partial class QueryCriteriaItem {
        public string Name { get; set; }
        public string Qualifier { get; set; }
        public object[] Values { get; set; }
    }

    public partial class CanRequestFeedbackResponse {
        [MessageBodyMember(Namespace = "", Order = 1)] public bool IsOOBE { get; set; }
        [MessageBodyMember(Namespace = "", Order = 2)] public bool IsTimeToPrompt { get; set; }
        public bool Result { get => CanRequestFeedbackResult; set => CanRequestFeedbackResult = value; }
    }
    public partial class UserProvidedFeedbackResponse { [MessageBodyMember(Namespace = "", Order = 0)] public bool Result { get; set; } }
    public partial class UserDismissedFeedbackResponse { [MessageBodyMember(Namespace = "", Order = 0)] public bool Result { get; set; } }
    public partial class LogHelpButtonClickResponse { [MessageBodyMember(Namespace = "", Order = 0)] public bool Result { get; set; } }

    public partial class AddAwsMeteringStatusResponse { public EDBResult Result { get => AddAwsMeteringStatusResult; set => AddAwsMeteringStatusResult = value; } }
    public partial class GetLastestAwsMeteringStatusResponse {
        public AwsMeteringStatus AwsResponse { get => GetLastestAwsMeteringStatusResult; set => GetLastestAwsMeteringStatusResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public int count { get; set; }
    }

    public partial class LaunchRenraVoForExeResponse {
        public int Result { get => LaunchRenraVoForExeResult; set => LaunchRenraVoForExeResult = value; }
        [MessageBodyMember(Namespace = "", Order = 1)] public string Error { get; set; }
    }
    public partial class GetSelectedDebugFilesResponse { [MessageBodyMember(Namespace = "", Order = 0)] public string[] DebugFiles { get; set; } }
    public partial class GetConfigParamForSupportResponse { public string Param { get => GetConfigParamForSupportResult; set => GetConfigParamForSupportResult = value; } }
    public partial class SaveSupportTicketResponse { public int Result { get => SaveSupportTicketResult; set => SaveSupportTicketResult = value; } }
    public partial class GetSupportTicketByIdResponse { public SupportTicket supportTicket { get => GetSupportTicketByIdResult; set => GetSupportTicketByIdResult = value; } }

    public partial class GetTicketingInstanceByIdResponse { public TicketingInstanceApiConnection Instance { get => GetTicketingInstanceByIdResult; set => GetTicketingInstanceByIdResult = value; } }
    public partial class UpdateTicketingInstanceResponse {
        [MessageBodyMember(Namespace = "", Order = 1)] public bool Result { get; set; }
        public int Id { get => UpdateTicketingInstanceResult; set => UpdateTicketingInstanceResult = value; }
    }
    public partial class DeleteTicketingInstancesResponse { [MessageBodyMember(Namespace = "", Order = 0)] public bool Result { get; set; } }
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
    public partial class UmpSetCustomFieldAssignmentsByAlertConfigResponse { [MessageBodyMember(Namespace = "", Order = 0)] public bool Result { get; set; } }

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
    }
}
