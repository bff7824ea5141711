namespace RenraVo.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="ServiceReference1.Reports")]
    public interface Reports {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/GetReportDataStream", ReplyAction="urn:Reports/GetReportDataStreamResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.UnauthorizedFault), Action="urn:Reports/GetReportDataStreamUnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.SQLServerFault), Action="urn:Reports/GetReportDataStreamSQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        System.IO.Stream GetReportDataStream(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, RenraVo.ServiceReference1.QueryCriteriaItem> criteria, System.Guid operationGuid, string[] savedReport);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/GetReportDataStream", ReplyAction="urn:Reports/GetReportDataStreamResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetReportDataStreamAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, RenraVo.ServiceReference1.QueryCriteriaItem> criteria, System.Guid operationGuid, string[] savedReport);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/CancelReport", ReplyAction="urn:Reports/CancelReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.UnauthorizedFault), Action="urn:Reports/CancelReportUnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.SQLServerFault), Action="urn:Reports/CancelReportSQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        bool CancelReport(System.Guid operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/CancelReport", ReplyAction="urn:Reports/CancelReportResponse")]
        System.Threading.Tasks.Task<bool> CancelReportAsync(System.Guid operationGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/ExportReportOrDashboard", ReplyAction="urn:Reports/ExportReportOrDashboardResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.UnauthorizedFault), Action="urn:Reports/ExportReportOrDashboardUnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.SQLServerFault), Action="urn:Reports/ExportReportOrDashboardSQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        System.IO.Stream ExportReportOrDashboard(RenraVo.ServiceReference1.SavedReport[] reports, string fileType);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/ExportReportOrDashboard", ReplyAction="urn:Reports/ExportReportOrDashboardResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ExportReportOrDashboardAsync(RenraVo.ServiceReference1.SavedReport[] reports, string fileType);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/ExportReportOrDashboardAsBase64", ReplyAction="urn:Reports/ExportReportOrDashboardAsBase64Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.UnauthorizedFault), Action="urn:Reports/ExportReportOrDashboardAsBase64UnauthorizedFaultFault", Name="UnauthorizedFault", Namespace="http://schema.selrifen.com/data")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenraVo.ServiceReference1.SQLServerFault), Action="urn:Reports/ExportReportOrDashboardAsBase64SQLServerFaultFault", Name="SQLServerFault", Namespace="http://schema.selrifen.com/data")]
        string ExportReportOrDashboardAsBase64(RenraVo.ServiceReference1.SavedReport[] reports, string fileType);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Reports/ExportReportOrDashboardAsBase64", ReplyAction="urn:Reports/ExportReportOrDashboardAsBase64Response")]
        System.Threading.Tasks.Task<string> ExportReportOrDashboardAsBase64Async(RenraVo.ServiceReference1.SavedReport[] reports, string fileType);
    }
}
