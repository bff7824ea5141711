namespace SelteNor.ServiceReference1 {
    
    // The client of the application server's contract (AppServer.BaseLayer.ISelrifenApplicationServer, "Server1"),
    // with the operations this tool calls.
    public class Server1Client : System.ServiceModel.ClientBase<AppServer.BaseLayer.ISelrifenApplicationServer> {
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Common.Enums.ERunMetricsResult LaunchSelteNor(int requestId) {
            return base.Channel.LaunchSelteNor(requestId);
        }
        
        public Common.Enums.ERunMetricsResult LaunchBackupProductStatisticsRollup(int requestId) {
            return base.Channel.LaunchBackupProductStatisticsRollup(requestId);
        }
        
        // The tool's proxy sent no includeReportDescription, which the server then reads as false.
        public Common.Enums.ERunMetricsResult EmailLicenseAndUsageRollupNoAddress(int requestId, string filetypes, bool includeCriteria) {
            return base.Channel.EmailLicenseAndUsageRollupNoAddress(requestId, filetypes, includeCriteria, false);
        }
    }
}
