/*
 * Parses SAP HANA backup specifications into clients, following the same flow as the DB2 parser.
 * Client sections come from HpDpUtility.GetClientSection, a CLIENT regex reads each description
 * and name, and retention is delegated to HpDpUtility. Target extraction returns nothing, so each
 * client produced carries only its name, description and policy ID. Issues build up in a
 * per-instance CollectionStatus, so each returned status includes counts from earlier calls on the
 * same object.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace DataProtector {

    internal class HanaClient : IHpDpClient {
        #region members

        private static readonly string ClientName = "Name";
        private static readonly string Description = "Desc";

        /// <summary>
        /// For CLIENT "Prod" hana01 followed by a space and a line break, the greedy name group
        /// keeps the trailing space, and GetClientInfo trims it away.
        /// </summary>
        private static readonly string ClientAndDescriptionRegEx =
            String.Format("CLIENT\\s+\"(?<{0}>.*)\"\\s+(?<{1}>.+)\\s+",
            Description,
            ClientName);

        private ClientProperties clientProperties = null;
        private CollectionStatus collectionStatus = new CollectionStatus();

        #endregion

        #region methods
        /// <summary>
        /// Empty content records a warning and returns an empty array.
        /// </summary>
        public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus outCollectionStatus) {
            var clientList = new List<ClientInfo>();

            if (String.IsNullOrEmpty(content)) {
                HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, "No client and target found due to empty content");
            } else {
                uint warningCount;
                var clientContents = HpDpUtility.GetClientSection(content, out warningCount);
                collectionStatus.FoundWarning(warningCount);
                if (clientContents != null) {
                    foreach (var clientContent in clientContents) {
                        var clientInfo = GetClientInfo(policyId, clientContent);
                        if (clientInfo != null) {
                            clientList.Add(clientInfo);
                        }
                    }
                }
            }
            outCollectionStatus = HpDpUtility.CopyCollectionStatus(collectionStatus);
            return clientList.ToArray();
        }

        public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus) {
            var retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        public bool SupportedClient() {
            return true;
        }

        public HanaClient() {
        }
        #endregion

        #region Helpers
        private ClientInfo GetClientInfo(string policyId, string content) {
            if (String.IsNullOrEmpty(content)) {
                HpDpUtility.LogIssue(collectionStatus, LoggingFlag.Warning, "No client & target found due to empty content");
                return null;
            }

            var clientInfo = (ClientInfo)null;
            var warnings = 0U;
            // Only a successful match adds its warnings. A failed match returns null and records
            // nothing here.
            if (HpDpUtility.GetClientProperties(content, ClientAndDescriptionRegEx, out clientProperties, out warnings)) {
                collectionStatus.FoundWarning(warnings);
                var clientName = GetClientProperty(ClientName).Trim();
                var description = GetClientProperty(Description);
                // A whitespace-only name is logged as a recoverable error together with the raw
                // section text, and no client is returned.
                if (!String.IsNullOrWhiteSpace(clientName)) {
                    clientInfo = new ClientInfo() {
                        Name = clientName.Trim(),
                        Description = description
                    };
                    clientInfo.AddToPolicy(policyId);
                    var targets = GetTargets(content);
                    AddTargetToClient(clientInfo, targets);

                } else {
                    HpDpUtility.LogIssue(collectionStatus, LoggingFlag.RecoverableError, string.Format("Client name not found using input:'{0}'", content));
                }
            }
            return clientInfo;
        }

        private string GetClientProperty(string key) {
            if (clientProperties != null) {
                return clientProperties.GetProperty(key);
            }
            return null;
        }

        /// <summary>
        /// Null arrays and empty names are ignored. GetTargets always returns an empty array, so
        /// this loop body is not reached from GetClientInfo.
        /// </summary>
        private void AddTargetToClient(ClientInfo clientInfo, string[] targets) {
            if (clientInfo != null && targets != null) {
                foreach (var target in targets) {
                    if (!String.IsNullOrEmpty(target)) {
                        clientInfo.AddTarget(target);
                    }
                }
            }
        }

        /// <summary>
        /// Produces no targets: the result is an empty array whatever the content.
        /// </summary>
        private string[] GetTargets(string content) {
            var targetList = new List<string>();
            return targetList.ToArray();
        }

        #endregion
    }
}
