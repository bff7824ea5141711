#pragma warning disable 1591

namespace RenraVo.ServiceReference1 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ReportsClient : System.ServiceModel.ClientBase<RenraVo.ServiceReference1.Reports>, RenraVo.ServiceReference1.Reports {
        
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
        
        public System.IO.Stream GetReportDataStream(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, RenraVo.ServiceReference1.QueryCriteriaItem> criteria, System.Guid operationGuid, string[] savedReport) {
            return base.Channel.GetReportDataStream(reportGuid, criteria, operationGuid, savedReport);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetReportDataStreamAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, RenraVo.ServiceReference1.QueryCriteriaItem> criteria, System.Guid operationGuid, string[] savedReport) {
            return base.Channel.GetReportDataStreamAsync(reportGuid, criteria, operationGuid, savedReport);
        }
        
        public bool CancelReport(System.Guid operationGuid) {
            return base.Channel.CancelReport(operationGuid);
        }
        
        public System.Threading.Tasks.Task<bool> CancelReportAsync(System.Guid operationGuid) {
            return base.Channel.CancelReportAsync(operationGuid);
        }
        
        public System.IO.Stream ExportReportOrDashboard(RenraVo.ServiceReference1.SavedReport[] reports, string fileType) {
            return base.Channel.ExportReportOrDashboard(reports, fileType);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> ExportReportOrDashboardAsync(RenraVo.ServiceReference1.SavedReport[] reports, string fileType) {
            return base.Channel.ExportReportOrDashboardAsync(reports, fileType);
        }
        
        public string ExportReportOrDashboardAsBase64(RenraVo.ServiceReference1.SavedReport[] reports, string fileType) {
            return base.Channel.ExportReportOrDashboardAsBase64(reports, fileType);
        }
        
        public System.Threading.Tasks.Task<string> ExportReportOrDashboardAsBase64Async(RenraVo.ServiceReference1.SavedReport[] reports, string fileType) {
            return base.Channel.ExportReportOrDashboardAsBase64Async(reports, fileType);
        }
    }
}
#pragma warning restore 1591
