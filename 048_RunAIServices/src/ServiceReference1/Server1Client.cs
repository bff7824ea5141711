namespace RunAIServices.ServiceReference1 {
    
    // The client of the application server's contract (AppServer.BaseLayer.ISelrifenApplicationServer, "Server1"),
    // with the operations this tool calls.
    public class Server1Client : System.ServiceModel.ClientBase<AppServer.BaseLayer.ISelrifenApplicationServer> {
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public bool IsSecurityModuleLicensed() {
            return base.Channel.IsSecurityModuleLicensed();
        }
        
        public bool IsStorageModuleLicensed() {
            return base.Channel.IsStorageModuleLicensed();
        }
        
        public void AITrainingModels(int requestId, string serviceName) {
            base.Channel.AITraining(requestId, serviceName);
        }
        
        public void AIPredictions(int requestId, string serviceName) {
            base.Channel.AIPredictions(requestId, serviceName);
        }
    }
}
