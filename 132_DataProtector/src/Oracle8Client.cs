using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector
{
    /// <summary>
    /// Parses client sections whose targets are found by scanning the "backup blocks in a section
    /// for archivelog, database or controlfile keywords. Instance state is reused across calls, so
    /// one instance should serve a single collection run.
    /// </summary>
    class Oracle8Client : IHpDpClient
    {
        #region Client clientProperties
        static readonly string Name = "Name";
        static readonly string Description = "Desc";
        /// <summary>
        /// Captures the quoted text after CLIENT as the description and the rest of the line before
        /// trailing whitespace as the name, e.g. CLIENT "ora prod" host1 gives Desc "ora prod" and
        /// Name "host1".
        /// </summary>
        static readonly string DescriptionAndNameRegEx = "CLIENT\\s+\"(?<" + Description + ">.*)\"\\s+(?<" + Name + ">.+)\\s+";
        #endregion

        private ClientProperties clientProperties;
        /// <summary>
        /// Each backup block starts at this marker, including the leading quote, so a bare word
        /// backup without the quote is not treated as a block start.
        /// </summary>
        private String startTarget = "\"backup";
        private Dictionary<String, String> validTargets = new Dictionary<string, string>();
        /// <summary>
        /// Accumulates warnings and errors for the lifetime of this instance; callers receive
        /// copies, so counts from earlier calls carry into later ones.
        /// </summary>
        private CollectionStatus collectionStatus = new CollectionStatus();
        
        /// <summary>
        /// Instantiates an instance of the classes containing information about the client and schedules
        /// </summary>
        public Oracle8Client()
        {
            validTargets.Add("archivelog", "Archive Logs");
            validTargets.Add("database", "Database");
            validTargets.Add("controlfile", "ControlFile");
        }

        /// <summary>
        ///  Indictes whether or not the policy type is supported for client/schedule retrieval.
        /// </summary>
        /// <returns>True if supported.</returns>
        public Boolean SupportedClient()
        {
            return true;
        }

        /// <summary>
        /// Passed the output for the nsradmin print query and returns the client information.
        /// </summary>
        /// <param name="policyId">Id of the policy that client can be added to.</param>
        /// <param name="content">Results of the nsradmin query.</param>
        /// <param name="collectionStatus">Collection status.</param>
        /// <returns>An array of clients found with the given output.</returns>
        public ClientInfo[] GetClients(string policyId, string content, out CollectionStatus collectionStatus)
        {
            List<ClientInfo> clients = new List<ClientInfo>();
            if (String.IsNullOrEmpty(content))
            {
                Logger.LogWarn("No client and target found due to empty content");
                // Empty content is a warning rather than an error, and an empty array is still
                // returned.
                this.collectionStatus.FoundWarning();
            }
            else
            {
                uint unrecognisedCreatedWarnings;
                String[] clientSections = HpDpUtility.GetClientSection(content, out unrecognisedCreatedWarnings);
                // Warnings raised while splitting sections are counted even when no sections come
                // back.
                this.collectionStatus.FoundWarning(unrecognisedCreatedWarnings);
                if (clientSections != null)
                {
                    foreach (String clientSection in clientSections)
                    {
                        ClientInfo clientInfo = GetClientInfo(policyId, clientSection);
                        if (clientInfo != null)
                        {
                            clients.Add(clientInfo);
                        }
                    }
                }
            }
            // Returns a copy so the caller cannot change the running status held by this instance.
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return clients.ToArray();
        }

        /// <summary>
        /// Returns a copy of the supported targets.
        /// </summary>
        /// <returns>Copy of the targets.</returns>
        private Dictionary<String, String> AvailableTargets()
        {
            // A fresh copy per client lets GetValidTarget remove matched keys without altering the
            // master list.
            return new Dictionary<string, string>(validTargets);
        }

        /// <summary>
        /// Returns the property value for a the client.
        /// </summary>
        /// <param name="key">Key to get the value for. ex. Name, Desc</param>
        /// <returns>Property value</returns>
        private string GetClientProperty(string key)
        {
            if (clientProperties != null)
            {
                return clientProperties.GetProperty(key);
            }
            return null;
        }

        /// <summary>
        /// Returns the client info for the specified context text.
        /// </summary>
        /// <param name="policyId">Policy Id to add the retrieved client to.</param>
        /// <param name="content">Client properties.</param>
        /// <returns>The client info retrieved or null if the client could not be determined.</returns>
        private ClientInfo GetClientInfo(String policyId, String content)
        {
            if (String.IsNullOrEmpty(content))
            {
                Logger.LogWarn("No client & target found due to empty content");
                collectionStatus.FoundWarning();
                return null;
            }

            ClientInfo newClient = null;

            uint unrecognisedCreatedWarnings;
            // Sets the clientProperties field as a side effect, which GetClientProperty then
            // reads; the two calls below depend on this order.
            if (HpDpUtility.GetClientProperties(content, DescriptionAndNameRegEx, out clientProperties, out unrecognisedCreatedWarnings))
            {
                collectionStatus.FoundWarning(unrecognisedCreatedWarnings);
                String name = GetClientProperty(Name);
                String description = GetClientProperty(Description);
                // A client without a usable name is dropped and counted as a recoverable error
                // rather than added with a blank name.
                if (!String.IsNullOrWhiteSpace(name))
                {
                    newClient = new ClientInfo();
                    newClient.Name = name.Trim();
                    // A missing description becomes an empty string so the description is never
                    // null on a returned client.
                    newClient.Description = !String.IsNullOrEmpty(description) ? description.Trim() : String.Empty;
                    newClient.AddToPolicy(policyId);
                    String[] targets = GetTargets(content);
                    AddTargetToClient(newClient, targets);
                }
                else
                {
                    Logger.LogError("Client name not found using input:'{0}'", content);
                    collectionStatus.FoundRecoverableError();
                }
            }

            return newClient;
        }

        /// <summary>
        /// Passed in the output of the nsradmin print resource for file systems and returns the retention.
        /// </summary>
        /// <param name="policyId">Policy Id.</param>
        /// <param name="content">Content</param>
        /// <param name="collectionStatus">Collection status.</param>
        /// <returns>Retention info</returns>
        public RetentionInfo GetRetention(String policyId, String content, out CollectionStatus collectionStatus)
        {
            RetentionInfo retentionInfo = HpDpUtility.GetRetention(content, this.collectionStatus);
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
            return retentionInfo;
        }

        /// <summary>
        /// Add targets to the specified client.
        /// </summary>
        /// <param name="clientInfo">Client to add the target to.</param>
        /// <param name="targets">Ex. IfxTargets[0]</param>
        private void AddTargetToClient(ClientInfo clientInfo, String[] targets)
        {
            if (clientInfo != null && targets != null)
            {
                foreach (String target in targets)
                {
                    if (!String.IsNullOrEmpty(target))
                    {
                        clientInfo.AddTarget(target);
                    }
                }
            }
        }

        /// <summary>
        /// This method returns a client type is a valid one for collection and removes it from the
        /// available types passed. Cant rely on Aliases length ordering for this algorithm.
        /// </summary>
        /// <param name="targetBlock">HP DP client section</param>
        /// <param name="availableTargets">Possible targets</param>
        /// <returns>Target or null if it was not one of the targets</returns>
        private String GetValidTarget(String targetBlock, IDictionary<String, String> availableTargets)
        {
            String validTarget = null;
            if (!String.IsNullOrWhiteSpace(targetBlock))
            {
                // Scans the master keys, not availableTargets, so a keyword already matched is
                // matched again and can be returned twice. The first key found in dictionary
                // enumeration order wins when a block holds several keywords.
                foreach (String target in validTargets.Keys)
                {
                    // Case-sensitive, culture-sensitive substring test; "ArchiveLog" in the block
                    // would not match "archivelog".
                    if (targetBlock.IndexOf(target) > -1)
                    {
                        validTarget = validTargets[target];
                        availableTargets.Remove(target);
                        break;
                    }
                }
            }
            return validTarget;
        }

        private String[] GetTargets(String content)
        {
            List<String> targets = new List<String>();
            Dictionary<String, String> availableTargets = AvailableTargets();

            if (!String.IsNullOrEmpty(content))
            {
                String tempNSRIfx, target;

                Int32 start = content.IndexOf(startTarget);
                Int32 end = -1;
                if (start > -1)
                {
                    // Searching from start + 1 skips the marker just found so the next block
                    // boundary is located.
                    end = content.IndexOf(startTarget, start + 1);
                    while (end > -1)
                    {
                        // Each slice runs from one marker up to the next, so every block except
                        // the last is covered by this loop.
                        tempNSRIfx = content.Substring(start, end - start);
                        start = end;
                        end = content.IndexOf(startTarget, start + 1);

                        target = GetValidTarget(tempNSRIfx, availableTargets);
                        if (!String.IsNullOrWhiteSpace(target))
                        {
                            targets.Add(target);
                        }
                    }

                    // Do the last backup match.
                    end = content.IndexOf("}", start + 1);
                    if (end > -1)
                    {
                        tempNSRIfx = content.Substring(start, end - start);
                    }
                    else
                    {
                        tempNSRIfx = content.Substring(start);
                    }

                    target = GetValidTarget(tempNSRIfx, availableTargets);
                    if (!String.IsNullOrWhiteSpace(target))
                    {
                        targets.Add(target);
                    }
                }
            }
            return targets.ToArray();
        }
    }
}
