namespace PrPrune.ServiceReference1 {
    
    // The client of the application server's contract (AppServer.BaseLayer.ISelrifenApplicationServer, "Server1"),
    // with the operation this tool calls.
    public class Server1Client : System.ServiceModel.ClientBase<AppServer.BaseLayer.ISelrifenApplicationServer> {
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public int LaunchDbMaintenancePruning(int requestId) {
            return base.Channel.LaunchDbMaintenancePruning(requestId);
        }
    }
}
