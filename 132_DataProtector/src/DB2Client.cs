/*
 * Turns DB2 backup specification text into ClientInfo objects and reads its retention. GetClients
 * splits the content into client sections with HpDpUtility.GetClientSection. A CLIENT regex then
 * reads each section's name and description, and the section is scanned for database or tablespace
 * targets. Issues build up in one CollectionStatus held by the instance, so the status each call
 * hands back includes counts from earlier calls on the same object. The clientProperties field is
 * overwritten by each section parse and read straight after it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace DataProtector {
    internal class DB2Client : IHpDpClient {
        #region members

        private static readonly string ClientName = "Name";
        private static readonly string Description = "Desc";

        /// <summary>
        /// Captures a quoted description and then the client name. For example, CLIENT "Main db"
        /// dbhost01 followed by whitespace gives Desc Main db and Name dbhost01. Because of the
        /// trailing \s+, a name with no whitespace after it does not match.
        /// </summary>
        private static readonly string ClientAndDescriptionRegEx =
            String.Format("CLIENT\\s+\"(?<{0}>.*)\"\\s+(?<{1}>.+)\\s+",
            Description,
            ClientName);

        /// <summary>
        /// The lazy capture stops at the first space after the database name: "-backup -conc 2
        /// -dbname SAMPLE " gives SAMPLE. With no trailing space there is no match.
        /// </summary>
        private static readonly string TargetRegEx1 = "-backup -conc \\d+ -dbname (?<target>.*?) ";
        /// <summary>
        /// Fallback pattern that captures everything after -tsname up to the next asterisk or the
        /// end of the text. The capture may span spaces and lines, and GetTargets trims it.
        /// </summary>
        private static readonly string TargetRegEx2 = "-tsname (?<target>[^*]*)";

        private ClientProperties clientProperties = null;
        private CollectionStatus collectionStatus = new CollectionStatus();

        #endregion

        #region methods
        /// <summary>
        /// Empty content logs a warning and returns an empty array. A null section list also gives
        /// an empty array, and sections that yield no client are skipped.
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
            // Retention parsing is delegated, and it records its issues on the instance's shared
            // status before the out value is set.
            var retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        public bool SupportedClient() {
            return true;
        }

        public DB2Client() {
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
            // A section the regex cannot parse returns null, with nothing logged here. Warnings
            // are counted only after a successful parse.
            if (HpDpUtility.GetClientProperties(content, ClientAndDescriptionRegEx, out clientProperties, out warnings)) {
                collectionStatus.FoundWarning(warnings);
                // Trim removes whitespace that the greedy name group can keep before the required
                // trailing whitespace.
                var clientName = GetClientProperty(ClientName).Trim();
                var description = GetClientProperty(Description);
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

        private void AddTargetToClient(ClientInfo clientInfo, string[] targets) {
            if (clientInfo != null && targets != null && targets.Length > 0) {
                foreach (var target in targets) {
                    if (!String.IsNullOrEmpty(target)) {
                        clientInfo.AddTarget(target);
                    }
                }
            }
        }

        private string[] GetTargets(string content) {
            var targetList = new List<string>();
            if (!String.IsNullOrEmpty(content)) {
                var targetRegex1 = new Regex(TargetRegEx1);
                var matches = targetRegex1.Matches(content);
                // The tablespace pattern is tried only when no -dbname form matched. A section
                // that contains both forms therefore yields only database names.
                if (matches == null || matches.Count == 0) {
                    var targetRegex2 = new Regex(TargetRegEx2);
                    matches = targetRegex2.Matches(content);
                }

                if (matches != null) {
                    for (int i = 0; i < matches.Count; i++) {
                        var target = RegExUtility.GetRegExMatch(matches, i);
                        if (!String.IsNullOrWhiteSpace(target)) {
                            targetList.Add(target.Trim());
                        }
                    }
                }
            }
            return targetList.ToArray();
        }

        #endregion
    }
}
