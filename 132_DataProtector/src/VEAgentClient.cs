/*
 * Turns each client section of a policy's content into a ClientInfo. The name comes from the
 * appserver='...'; field, the description from the quoted CLIENT value, and the targets from every
 * path='...'; field. Retention is read through HpDpUtility. Issues are logged through Logger and
 * counted in one instance-wide CollectionStatus that keeps growing across calls; each out status
 * is built from it.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace DataProtector
{
    internal class VEAgentClient : IHpDpClient
    {
        /// <summary>
        /// Desc is greedy within a line, so if several quoted values follow CLIENT it spans from
        /// the first quote to the last.
        /// </summary>
        private static readonly string DescriptionRegEx = "CLIENT\\s+\"(?<Desc>.*)\"";
        private CollectionStatus collectionStatus = new CollectionStatus();

        public bool SupportedClient()
        {
            return true;
        }

        /// <summary>
        /// The out parameter has the same name as the field, so this.collectionStatus is needed to
        /// use the shared instance status.
        /// </summary>
        public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus)
        {
            RetentionInfo retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus collectionStatus)
        {
            List<ClientInfo> clientInfoList = new List<ClientInfo>();
            if(string.IsNullOrEmpty(content))
            {
                Logger.LogWarn("No client and target found due to empty content");
                // Empty content still returns an empty array, with one warning counted.
                this.collectionStatus.FoundWarning();
            }
            else
            {
                uint warnings;
                string[] individualClientContent = HpDpUtility.GetClientSection(content, out warnings);
                this.collectionStatus.FoundWarning(warnings);
                if(individualClientContent != null)
                {
                    foreach(string perClientContent in individualClientContent)
                    {
                        ClientInfo clientInfo = GetClientInfo(policyId, perClientContent);
                        if(clientInfo != null)
                        {
                            clientInfoList.Add(clientInfo);
                        }
                    }
                }
            }

            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return clientInfoList.ToArray();
        }

        private ClientInfo GetClientInfo(string policyId, string content)
        {
            if(string.IsNullOrEmpty(content))
            {
                Logger.LogWarn("No client & target found due to empty content");
                collectionStatus.FoundWarning();
                return null;
            }

            ClientInfo clientInfo = null;

            string clientName = GetClientName(content);
            if(string.IsNullOrEmpty(clientName))
            {
                // A missing name counts as a recoverable error and skips the section, so its
                // description and targets are not read.
                Logger.LogError("Client name not found using input:'{0}'", content);
                collectionStatus.FoundRecoverableError();
            }
            else
            {
                string desc = RegExUtility.GetRegExMatch(content, DescriptionRegEx);
                clientInfo = new ClientInfo(){Name = clientName, Description = desc};
                clientInfo.AddToPolicy(policyId);

                // Every value between path=' and '; becomes a target; empty ones are skipped by
                // AddTargetToClient.
                string[] targets = HpDpUtility.GetTargets(content, "path='", "';");
                AddTargetToClient(clientInfo, targets);
            }

            return clientInfo;
        }

        private void AddTargetToClient(ClientInfo clientInfo, string[] targets)
        {
            if(clientInfo != null && targets != null)
            {
                foreach(string target in targets)
                {
                    if(!string.IsNullOrEmpty(target))
                    {
                        clientInfo.AddTarget(target);
                    }
                }
            }
        }

        /// <summary>
        /// Example: "appserver='ve01';" gives ve01. The markers are case-sensitive and only the
        /// first appserver=' counts. A missing end marker, or an empty value such as appserver='';,
        /// returns an empty string because endIndex must be greater than index.
        /// </summary>
        private string GetClientName(string content)
        {
            string varForFlag = "appserver='";
            string varForEndFlag = "';";

            string clientName = string.Empty;

            if(!string.IsNullOrEmpty(content))
            {
                int index = content.IndexOf(varForFlag);
                int endIndex = -1;
                
                if(index >= 0)
                {
                    index += varForFlag.Length;
                    endIndex = content.IndexOf(varForEndFlag, index);
                }
                if(index >= 0 && endIndex >= 0 && endIndex > index)
                {
                    clientName = content.Substring(index, endIndex - index);
                }
            }

            return clientName;
        }
    }
}
