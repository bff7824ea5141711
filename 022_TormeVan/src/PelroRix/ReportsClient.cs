namespace TormeVan.PelroRix {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ReportsClient : System.ServiceModel.ClientBase<TormeVan.PelroRix.Reports>, TormeVan.PelroRix.Reports {
        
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
        
        public System.IO.Stream GetReportDataStream(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, global::Entities.QueryCriteriaItem> criteria, System.Guid operationGuid, string[] savedReport) {
            return base.Channel.GetReportDataStream(reportGuid, criteria, operationGuid, savedReport);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetReportDataStreamAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, global::Entities.QueryCriteriaItem> criteria, System.Guid operationGuid, string[] savedReport) {
            return base.Channel.GetReportDataStreamAsync(reportGuid, criteria, operationGuid, savedReport);
        }
        
        public bool CancelReport(System.Guid operationGuid) {
            return base.Channel.CancelReport(operationGuid);
        }
        
        public System.Threading.Tasks.Task<bool> CancelReportAsync(System.Guid operationGuid) {
            return base.Channel.CancelReportAsync(operationGuid);
        }
    }
}
