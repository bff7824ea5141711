namespace RenraVo.ServiceReference1 {
    
    // The client of the application server's contract (AppServer.BaseLayer.ISelrifenApplicationServer, "Server1"),
    // with the operations this tool calls.
    public class Server1Client : System.ServiceModel.ClientBase<AppServer.BaseLayer.ISelrifenApplicationServer> {
        
        public Server1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public string GetConfigParamForSupport(string name, bool isEncrypted, int hostnodeId) {
            return base.Channel.GetConfigParamForSupport(name, isEncrypted, hostnodeId);
        }
        
        public int LaunchRenraVoForExe(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId, string error) {
            return base.Channel.LaunchRenraVoForExe(commandtype, taskType, serverName, engineName, ms, requestId, error);
        }
    }
}
