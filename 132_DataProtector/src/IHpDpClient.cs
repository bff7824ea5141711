/*
 * For a policy id and content, returns clients or retention plus an out CollectionStatus;
 * SupportedClient answers a yes/no check.
 */
using Selrifen.ManagedAPI;

namespace DataProtector
{
    internal interface IHpDpClient
    {
        ClientInfo[] GetClients(string policyId, string policyContent, out CollectionStatus collectionStatus);
        bool SupportedClient();

        RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus);
    }
}
