/*
 * Declares the WCF service contract, named Service with an empty namespace, whose one operation
 * runs a remote command file and reports success.
 */
using System.ServiceModel;

namespace LordeTo
{
    /// <summary>
    /// ILordeTo
    /// </summary>
    /// 

    [ServiceContract(Namespace = "", Name = "Service")]    
    public interface ILordeTo
    {
        [OperationContract(
             Name = "FetchData"
         )]
        bool FetchData(string ClientPath, string Server, string Username, string Password, string commandFullName, string outputFileFullName, bool IsEncryptPS);
    }
}
