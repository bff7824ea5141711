/*
 * Parses file system backup specifications into clients with their directory targets. The public
 * GetClients pulls HOST sections and then WINFS sections from the content, and the private
 * overload parses each section with the regex for its format, so HOST clients come first in the
 * result. For each client, the quoted paths listed after -trees become targets. A single root path
 * is replaced by the path captured in a WINFS header. Issues are logged through Logger and counted
 * in a CollectionStatus shared by all calls on the instance, so returned status values carry
 * running totals.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace DataProtector {

    internal class FileSystemClient : IHpDpClient {
        #region Members

        private static readonly string Description = "Desc";
        private static readonly string Name = "Name";
        private static readonly string Target = "Target";

        /// <summary>
        /// Matches a line such as HOST "Web server" web01, putting the quoted text in Desc and the
        /// rest of the line in Name.
        /// </summary>
        private static readonly string HostRegEx =
            String.Format("HOST\\s+\"(?<{0}>.*)\"\\s+(?<{1}>.+)",
            Description,
            Name);

        /// <summary>
        /// For WINFS "Data" fs01:"C:" this gives Desc Data, Name fs01 and Target C:. Only this
        /// pattern defines the Target group.
        /// </summary>
        private static readonly string WinFsRegEx =
            String.Format("WINFS\\s+\"(?<{0}>.*)\"\\s+(?<{1}>.+):\"(?<{2}>.+)\"",
            Description,
            Name,
            Target);

        /// <summary>
        /// Each match stops at the next quote, so two quoted paths on one line come back as two
        /// separate matches.
        /// </summary>
        private static readonly string TargetRegEx = "\"(?<target>[^\"]*)\"";

        private ClientProperties clientProperties = null;
        private CollectionStatus collectionStatus = new CollectionStatus();

        #endregion

        #region Methods
        public bool SupportedClient() {
            return true;
        }

        public RetentionInfo GetRetention(string policyId, string content, out CollectionStatus collectionStatus) {
            var retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus collectionStatus) {
            uint warningCount = 0;
            // One warningCount variable serves both section lookups. Each result is added to the
            // status before the next call overwrites it.
            var hostClientList = HpDpUtility.GetKeywordSection("HOST", content, out warningCount);
            this.collectionStatus.FoundWarning(warningCount);
            var winFsContents = HpDpUtility.GetKeywordSection("WINFS", content, out warningCount);
            this.collectionStatus.FoundWarning(warningCount);

            var clientList = new List<ClientInfo>();
            clientList.AddRange(GetClients(policyId, hostClientList, FileFormat.Host));
            clientList.AddRange(GetClients(policyId, winFsContents, FileFormat.WinFS));
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return clientList.ToArray();
        }

        private ClientInfo[] GetClients(string policyId, string[] clientContents, FileFormat formatType) {
            var clientList = new List<ClientInfo>();
            if (clientContents != null) {
                foreach (var content in clientContents) {
                    var client = GetClientInfo(policyId, content, formatType);
                    if (client != null) {
                        clientList.Add(client);
                    }
                }
            }
            return clientList.ToArray();
        }

        private ClientInfo GetClientInfo(string policyId, string content, FileFormat formatType) {
            if (String.IsNullOrEmpty(content)) {
                Logger.LogWarn("No client & target found due to empty content");
                collectionStatus.FoundWarning();
                return null;
            }

            // The empty string is the fallback for any format value other than WinFS and Host. It
            // is handled just below as a recoverable error.
            var clientRegEx =
               formatType == FileFormat.WinFS ? WinFsRegEx :
               formatType == FileFormat.Host ? HostRegEx :
               string.Empty;

            if (string.IsNullOrEmpty(clientRegEx)) {
                Logger.LogWarn("Unexpected file format found:'{0}'", Enum.GetName(typeof(FileFormat), formatType));
                collectionStatus.FoundRecoverableError();
                return null;
            }

            var clientInfo = (ClientInfo)null;
            var warnings = 0U;
            // If the header regex does not match, null is returned and nothing is logged or
            // counted here.
            if (HpDpUtility.GetClientProperties(content, clientRegEx, out clientProperties, out warnings)) {
                collectionStatus.FoundWarning(warnings);
                var clientName = GetClientProperty(Name);
                var description = GetClientProperty(Description);
                var target = GetClientProperty(Target);

                if (!String.IsNullOrWhiteSpace(clientName)) {
                    clientInfo = new ClientInfo() {
                        Name = clientName.Trim(),
                        Description = !String.IsNullOrEmpty(description) ? description.Trim() : String.Empty
                    };
                    clientInfo.AddToPolicy(policyId);
                    var targets = GetTargets(content);
                    // A lone backslash or slash target is replaced by the header's Target value.
                    // This includes the default that GetTargets returns when -trees is missing or
                    // followed by nothing. Only a non-empty Target replaces it, so HOST headers,
                    // which have no Target group, keep the root target.
                    if (targets.Length == 1) {
                        if (targets[0] == "\\" || targets[0] == "/") {
                            if (!String.IsNullOrEmpty(target)) {
                                targets = new string[] { target };
                            }
                        }
                    }
                    AddTargetToClient(clientInfo, targets);
                } else {
                    Logger.LogError("Client name not found using input:'{0}'", content);
                    collectionStatus.FoundRecoverableError();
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

        /// <summary>
        /// Returns the quoted paths between -trees and the first -exclude, -skip or closing brace,
        /// checked in that order. For -trees "/home" "/var" -exclude "/tmp", the slice is the text
        /// between the two markers, and the result is /home and /var.
        /// </summary>
        private string[] GetTargets(string content) {
            var targetList = new List<string>();

            if (!String.IsNullOrEmpty(content)) {
                var trees = "-trees";
                var exclude = "-exclude";
                var skip = "-skip";
                var end = "}";

                var index = content.IndexOf(trees);
                if (index < 0) {
                    // With no -trees, the whole client is taken as the root path.
                    return new string[] { "\\" };
                }

                var startIdx = index + trees.Length;

                // The stop markers are searched from after -trees, so a marker placed before
                // -trees is ignored.
                index = content.IndexOf(exclude, startIdx);
                int endIdx;
                if (index >= 0) {
                    // endIdx is inclusive, so the Substring length below, endIdx - startIdx + 1,
                    // equals the marker index minus startIdx.
                    endIdx = index - 1;
                } else {
                    index = content.IndexOf(skip, startIdx);
                    if (index >= 0) {
                        endIdx = index - 1;
                    } else {
                        index = content.IndexOf(end, startIdx);
                        if (index < 0) {
                            Logger.LogWarn("Unexpected data. Missing }}. Input:'{0}'", content);
                            collectionStatus.FoundRecoverableError();
                            // A missing closing brace counts as a recoverable error and gives no
                            // targets. The client itself is still returned, just without targets.
                            return new string[0];
                        } else {
                            endIdx = index - 1;
                        }
                    }
                }

                var targetString = content.Substring(startIdx, endIdx - startIdx + 1);

                // The slice is empty only when the marker directly follows -trees. A
                // whitespace-only slice passes this check, the regex then finds nothing, and the
                // result is an empty array.
                if (String.IsNullOrEmpty(targetString)) {
                    Logger.LogWarn("No target found. Use \\ as default. Input:'{0}'", content);
                    collectionStatus.FoundWarning();
                    return new string[] { "\\" };
                }

                var targeRegEx = new Regex(TargetRegEx);
                var matches = targeRegEx.Matches(targetString);

                if (matches != null) {
                    for (int i = 0; i < matches.Count; i++) {
                        var target = RegExUtility.GetRegExMatch(matches, i);
                        // Empty values are skipped, but whitespace-only values are kept untrimmed,
                        // unlike in the DB2 parser.
                        if (!String.IsNullOrEmpty(target)) {
                            targetList.Add(target);
                        }
                    }
                }
            }

            return targetList.ToArray();
        }

        /// <summary>
        /// Chooses which header regex GetClientInfo applies to a section.
        /// </summary>
        private enum FileFormat {
            // HP HOST client format
            Host = 0,

            // HP WIN FS clinet format
            WinFS = 1,
        }
        #endregion
    }
}
