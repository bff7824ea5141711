namespace PrPrune.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="ServiceReference1.Reports")]
    public interface Reports {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/GetReportDataStream", ReplyAction="urn:Reports/GetReportDataStreamResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SQLServerFault), Action="urn:Reports/GetReportDataStreamSQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(UnauthorizedFault), Action="urn:Reports/GetReportDataStreamUnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        System.IO.Stream GetReportDataStream(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, System.Guid operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/GetReportDataStream", ReplyAction="urn:Reports/GetReportDataStreamResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetReportDataStreamAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, System.Guid operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/CancelReport", ReplyAction="urn:Reports/CancelReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SQLServerFault), Action="urn:Reports/CancelReportSQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(UnauthorizedFault), Action="urn:Reports/CancelReportUnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        bool CancelReport(System.Guid operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/CancelReport", ReplyAction="urn:Reports/CancelReportResponse")]
        System.Threading.Tasks.Task<bool> CancelReportAsync(System.Guid operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/ExportReportOrDashboard", ReplyAction="urn:Reports/ExportReportOrDashboardResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SQLServerFault), Action="urn:Reports/ExportReportOrDashboardSQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(UnauthorizedFault), Action="urn:Reports/ExportReportOrDashboardUnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        System.IO.Stream ExportReportOrDashboard(SavedReport[] reports, string fileType);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/ExportReportOrDashboard", ReplyAction="urn:Reports/ExportReportOrDashboardResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ExportReportOrDashboardAsync(SavedReport[] reports, string fileType);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReportsClient : System.ServiceModel.ClientBase<Reports>, Reports {
        
        public ReportsClient() {
        }
        
        public ReportsClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReportsClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportsClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.IO.Stream GetReportDataStream(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, System.Guid operationGuid) {
            return base.Channel.GetReportDataStream(reportGuid, criteria, operationGuid);
        }

        public System.Threading.Tasks.Task<System.IO.Stream> GetReportDataStreamAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, System.Guid operationGuid) {
            return base.Channel.GetReportDataStreamAsync(reportGuid, criteria, operationGuid);
        }

        public bool CancelReport(System.Guid operationGuid) {
            return base.Channel.CancelReport(operationGuid);
        }
        
        public System.Threading.Tasks.Task<bool> CancelReportAsync(System.Guid operationGuid) {
            return base.Channel.CancelReportAsync(operationGuid);
        }
        
        public System.IO.Stream ExportReportOrDashboard(SavedReport[] reports, string fileType) {
            return base.Channel.ExportReportOrDashboard(reports, fileType);
        }

        public System.Threading.Tasks.Task<System.IO.Stream> ExportReportOrDashboardAsync(SavedReport[] reports, string fileType) {
            return base.Channel.ExportReportOrDashboardAsync(reports, fileType);
        }
    }
}
