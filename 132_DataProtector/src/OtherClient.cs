using Selrifen.ManagedAPI;
using System;

namespace DataProtector
{
    /// <summary>
    /// Fallback for policy types without parsing support; every call logs an error and yields no
    /// data.
    /// </summary>
    class OtherClient : IHpDpClient
    {
        private CollectionStatus collectionStatus = new CollectionStatus();
        
        /// <summary>
        /// Gets the policy type this client is used for.
        /// </summary>
        /// <param name="policyType">Policy type.</param>
        public OtherClient(String policyType)
        {
            // Kept only so the error log can name the unsupported type.
            PolicyType = policyType;
        }
        
        /// <summary>
        /// Indictes whether or not the policy type is supported for client/schedule retrieval.
        /// </summary>
        /// <returns>True if supported.</returns>
        public Boolean SupportedClient()
        {
            return false;
        }

        /// <summary>
        /// Passed the output for the nsradmin print query and returns the client information.
        /// </summary>
        /// <param name="policyId">Id of the policy that client can be added to.</param>
        /// <param name="content">Results of the nsradmin query.</param>
        /// <param name="collectionStatus">Collection status.</param>
        /// <returns>An array of clients found with the given output.</returns>
        public ClientInfo[] GetClients(string policyId, String content, out CollectionStatus collectionStatus)
        {
            LogNotImplementedError(policyId, content, out collectionStatus);
            // Returns an empty array rather than null so callers can iterate without a null check.
            return new ClientInfo[0];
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
            LogNotImplementedError(policyId, content, out collectionStatus);
            // Unlike GetClients, this returns null, so callers must check the retention result.
            return null;
        }

        /// <summary>
        /// The type of policy this class represents.
        /// </summary>
        private String PolicyType { get; set; }
        
        private void LogNotImplementedError(String policyId, String content, out CollectionStatus collectionStatus)
        {
            // Logs the type as a DOM error and the raw content separately, so the input that was
            // not handled can be traced.
            Logger.LogDomError("Policy not implemented for type:'{0}'", PolicyType);
            Logger.LogError("Policy content:'{0}'", content);
            // Each call adds another recoverable error to the same status, so repeated calls raise
            // the count.
            this.collectionStatus.FoundRecoverableError();
            collectionStatus = HpDpUtility.CopyCollectionStatus(this.collectionStatus);
        }
    }
}
