/*
 * Parses one policy's content for SAP MaxDB clients into ClientInfo objects and reads retention
 * through HpDpUtility. The host name and database name come from DatabaseAndNameRegEx. Targets are
 * not read from the content but built from the database name and the backup flags present in the
 * section. Issues build up in a single instance-wide CollectionStatus across calls, and each out
 * status is derived from it.
 */
using System.Collections.Generic;

namespace DataProtector
{
    internal class SAPMaxDbClient : IHpDpClient
    {
        // Property Name for Policy Data collecting command
        private static readonly string ClientName = "Name";
        private static readonly string DBName = "DB";
        /// <summary>
        /// DB is the quoted value after CLIENT, and Name runs greedily to the last whitespace on
        /// that line; this is why both values are trimmed before use.
        /// </summary>
        private static readonly string DatabaseAndNameRegEx = "CLIENT\\s+\"(?<" + DBName + ">.*)\"\\s+(?<" + ClientName + ">.+)\\s+";
        
        /// <summary>
        /// Replaced on every GetClientInfo call, so GetClientProperty must only run after
        /// GetClientProperties for the same section.
        /// </summary>
        private ClientProperties clientProperties;
        private CollectionStatus collectionStatus = new CollectionStatus();

        public bool SupportedClient()
        {
            return true;
        }

        /// <summary>
        /// The out parameter shadows the field of the same name, so this.collectionStatus refers to
        /// the shared instance status.
        /// </summary>
        public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus)
        {
            RetentionInfo retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus outCollectionStatus)
        {
            List<ClientInfo> clientInfoList = new List<ClientInfo>();
            // Empty content yields an empty array and one logged warning.
            if(string.IsNullOrEmpty(content))
            {
                HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, "No client and target found due to empty content");
            }
            else
            {
                uint warnings;
                string[] individualClientContent = HpDpUtility.GetClientSection(content, out warnings);
                collectionStatus.FoundWarning(warnings);

                if (individualClientContent != null)
                {
                    foreach (string perClientContent in individualClientContent)
                    {
                        ClientInfo clientInfo = GetClientInfo(policyId, perClientContent);
                        if (clientInfo != null)
                        {
                            clientInfoList.Add(clientInfo);
                        }
                    }
                }
            }

            outCollectionStatus = HpDpUtility.CopyCollectionStatus(collectionStatus);
            return clientInfoList.ToArray();
        }


        private ClientInfo GetClientInfo(string policyId, string content)
        {
            if(string.IsNullOrEmpty(content))
            {
                HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, "No client & target found due to empty content");
                return null;
            }

            ClientInfo clientInfo = null;
            uint warnings;
            // A failed property lookup returns null without logging here; only a missing host name
            // is logged as a recoverable error.
            if( HpDpUtility.GetClientProperties(content, DatabaseAndNameRegEx, out clientProperties, out warnings))
            {
                collectionStatus.FoundWarning(warnings);

                var hostName = GetClientProperty(ClientName);
                var dataBase = GetClientProperty(DBName);
                if(!string.IsNullOrWhiteSpace(hostName))
                {
                    clientInfo = new ClientInfo(){Name = hostName.Trim(), Description = string.Empty};
                    clientInfo.AddToPolicy(policyId);
                    // A missing DB value becomes an empty string, which still produces targets
                    // such as ".Data".
                    string[] targets = GetDbTargets(content, !string.IsNullOrEmpty(dataBase) ? dataBase.Trim() : string.Empty);
                    AddTargetToClient(clientInfo, targets);
                }
                else
                {
                    HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Client name not found using input:'{0}'", content));
                }
            }
            return clientInfo;
        }

        private string GetClientProperty(string key)
        {
            if (clientProperties != null)
            {
                return clientProperties.GetProperty(key);
            }
            return null;
        }

        /// <summary>
        /// The section is lower-cased, so the flags match in any case. Each of -data and -config
        /// found anywhere as a substring adds one target, so a longer token such as -configuration
        /// also counts. Example: DB MXD with "-Data" in the section gives MXD.Data; with both flags
        /// it gives MXD.Data, then MXD.Config.
        /// </summary>
        private string[] GetDbTargets(string perClientContent, string dbName)
        {
            List<string> targets = new List<string>();

            if (!string.IsNullOrEmpty(perClientContent))
            {
                perClientContent = perClientContent.ToLower();
                string varForFlag = "-";
                string[] targetsList = new string[] { "Data", "Config" };
                string dot = ".";

                foreach(string target in targetsList)
                {
                    if(perClientContent.IndexOf( varForFlag + target.ToLower()) >= 0)
                    {
                        targets.Add(dbName + dot + target);
                    }
                }
            }

            return targets.ToArray();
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
    }
}
