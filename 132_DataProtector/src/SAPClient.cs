/*
 * Parses one policy's content for SAP clients: each client section becomes a ClientInfo, and
 * retention is read through HpDpUtility. The host name comes from DatabaseAndNameRegEx and the
 * targets from every quoted -sid option in the section. Issues are recorded in a single
 * CollectionStatus field that is never reset, so counts from earlier calls on the same instance
 * carry into later results. Each out status is produced from that field by CopyCollectionStatus.
 */
using System.Collections.Generic;

namespace DataProtector
{
    internal class SAPClient : IHpDpClient
    {
        // Property Name for Policy Data collecting command
        private static readonly string ClientName = "Name";
        private static readonly string DBName = "DB";
        /// <summary>
        /// DB is the quoted value after CLIENT, and Name is the greedy .+ that runs to the last
        /// whitespace on that line, since . stops at line ends. Name can therefore carry extra
        /// tokens or spaces and is trimmed later. Example: CLIENT "PRD" sapsrv1 followed by a
        /// newline gives DB PRD and Name sapsrv1.
        /// </summary>
        private static readonly string DatabaseAndNameRegEx = "CLIENT\\s+\"(?<" + DBName + ">.*)\"\\s+(?<" + ClientName +">.+)\\s+";
        /// <summary>
        /// Each quoted "-sid &lt;value&gt;" option becomes one target; the group stops at the
        /// next quote on the line.
        /// </summary>
        private static readonly string TargetRegEx = "\"-sid (?<target>[^\"]*)\"";
        
        /// <summary>
        /// Overwritten by each GetClientInfo call and read by GetClientProperty, so it only ever
        /// describes the section being parsed at that moment.
        /// </summary>
        private ClientProperties clientProperties;
        private CollectionStatus collectionStatus = new CollectionStatus();

        public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus outCollectionStatus)
        {
            List<ClientInfo> clientInfoList = new List<ClientInfo>();
            // Empty content gives an empty array and one logged warning rather than an exception.
            if(string.IsNullOrEmpty(content))
            {
                HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, "No client and target found due to empty content");
            }
            else
            {
                uint warnings;
                // Splits the content into one string per client section; a null result leaves the
                // list empty.
                string[] individualClientContent = HpDpUtility.GetClientSection(content, out warnings);
                collectionStatus.FoundWarning(warnings);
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

            outCollectionStatus = HpDpUtility.CopyCollectionStatus(collectionStatus);
            return clientInfoList.ToArray();
        }

        /// <summary>
        /// The out parameter has the same name as the field, so this.collectionStatus is needed to
        /// reach the field, which also holds any issues from earlier GetClients calls.
        /// </summary>
        public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus)
        {
            RetentionInfo retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        public bool SupportedClient()
        {
            return true;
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
            // If the property lookup fails, nothing is logged here and null is returned. A
            // successful lookup without a host name is logged as a recoverable error instead.
            if(HpDpUtility.GetClientProperties(content, DatabaseAndNameRegEx, out clientProperties, out warnings))
            {
                collectionStatus.FoundWarning(warnings);
                var hostName = GetClientProperty(ClientName);
                var dataBase = GetClientProperty(DBName);

                if(!string.IsNullOrWhiteSpace(hostName))
                {
                    clientInfo = new ClientInfo(){Name = hostName.Trim(), Description = string.Empty};
                    clientInfo.AddToPolicy(policyId);
                    // Targets are read from the whole section and do not depend on the DB group.
                    string[] targets = GetTargets(content);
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
            if(clientProperties != null)
            {
                return clientProperties.GetProperty(key);
            }
            return null;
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
        /// Example: a section containing the quoted options "-sid PRD" and "-sid QAS" gives PRD and
        /// QAS. The match is case-sensitive and needs exactly one space after -sid. Blank matches
        /// are dropped and the rest are trimmed.
        /// </summary>
        private string[] GetTargets(string content)
        {
            List<string> targets = new List<string>();

            if (!string.IsNullOrEmpty(content))
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(TargetRegEx);
                var matchCol = regex.Matches(content);
                if (matchCol != null)
                {
                    for(int i = 0; i < matchCol.Count; i++)
                    {
                        string target = Selrifen.ManagedAPI.RegExUtility.GetRegExMatch(matchCol, i);
                        if (!string.IsNullOrWhiteSpace(target))
                        {
                            targets.Add(target.Trim());
                        }
                    }
                }
            }

            return targets.ToArray();
        }
    }
}
