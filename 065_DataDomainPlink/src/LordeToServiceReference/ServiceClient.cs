namespace DataDomainPlink.LordeToServiceReference {

    /// <summary>
    /// Client of the LordeTo service (002) through the endpoint "LordeToServiceReference.Service" of the program's .config.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServiceClient : System.ServiceModel.ClientBase<DataDomainPlink.LordeToServiceReference.Service>, DataDomainPlink.LordeToServiceReference.Service {
        
        public ServiceClient() {
        }
        
        public bool FetchData(string ClientPath, string Server, string Username, string Password, string commandFullName, string outputFileFullName, bool IsEncryptPS) {
            return base.Channel.FetchData(ClientPath, Server, Username, Password, commandFullName, outputFileFullName, IsEncryptPS);
        }
        
        public System.Threading.Tasks.Task<bool> FetchDataAsync(string ClientPath, string Server, string Username, string Password, string commandFullName, string outputFileFullName, bool IsEncryptPS) {
            return base.Channel.FetchDataAsync(ClientPath, Server, Username, Password, commandFullName, outputFileFullName, IsEncryptPS);
        }
    }
}
