namespace CydeTra.ServiceReference1 {
    
    // The client of the application server's contract (AppServer.BaseLayer.ISelrifenApplicationServer, "Server1"),
    // with the operations this tool calls.
    public class Server1Client : System.ServiceModel.ClientBase<AppServer.BaseLayer.ISelrifenApplicationServer> {
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Common.Enums.EDBResult DisableAzureMeterSchedule() {
            return base.Channel.DisableAzureMeterSchedule();
        }
        
        public int GetLicenseUsage() {
            return base.Channel.GetLicenseUsage();
        }
        
        public Entities.AwsMetering.AwsMeteringStatus GetLastestAwsMeteringStatus() {
            return base.Channel.GetLastestAwsMeteringStatus();
        }
        
        public Common.Enums.EDBResult AddAwsMeteringStatus(System.DateTime startDatetime, System.DateTime startDatetimeLocal, System.Nullable<int> requestId, int status, string message, int consecutiveFailures, string meteredKey) {
            return base.Channel.AddAwsMeteringStatus(startDatetime, startDatetimeLocal, requestId, status, message, consecutiveFailures, meteredKey);
        }
    }
}
