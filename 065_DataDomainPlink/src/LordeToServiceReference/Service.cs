namespace DataDomainPlink.LordeToServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="LordeToServiceReference.Service")]
    public interface Service {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Service/FetchData", ReplyAction="urn:Service/FetchDataResponse")]
        bool FetchData(string ClientPath, string Server, string Username, string Password, string commandFullName, string outputFileFullName, bool IsEncryptPS);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:Service/FetchData", ReplyAction="urn:Service/FetchDataResponse")]
        System.Threading.Tasks.Task<bool> FetchDataAsync(string ClientPath, string Server, string Username, string Password, string commandFullName, string outputFileFullName, bool IsEncryptPS);
    }
}
