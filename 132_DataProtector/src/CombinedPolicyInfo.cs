/*
 * Holds the clients, policies and error and warning counts gathered for one policy source. Callers
 * append arrays with AddClients and AddPolicies and bump counts with the Found methods. The counts
 * are kept in an internal CollectionStatus and read back through the Number properties.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace DataProtector
{
    internal class CombinedPolicyInfo
    {
        List<ClientInfo> clientInfoList = new List<ClientInfo>();

        private List<PolicyInfo> policyList = new List<PolicyInfo>();
        private CollectionStatus collectPolicyStatus = new CollectionStatus();

        /// <summary>
        /// Returns false and adds nothing only when the array itself is null. Null entries inside
        /// the array are kept as they are. AddPolicies follows the same rule.
        /// </summary>
        public bool AddClients(ClientInfo[] clients)
        {
            if (clients != null)
            {
                this.clientInfoList.AddRange(clients);

                return true;
            }
            return false;
        }

        public bool AddPolicies(PolicyInfo[] policies)
        {
            if (policies != null)
            {
                this.policyList.AddRange(policies);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Each read builds a new array, so resizing or replacing entries in it leaves the list
        /// untouched. The elements are shared references. Policies behaves the same way.
        /// </summary>
        public ClientInfo[] Clients
        {
            get { return this.clientInfoList.ToArray(); }
        }

        public PolicyInfo[] Policies
        {
            get { return this.policyList.ToArray(); }
        }

        public void FoundNonRecoverableError(uint count)
        {
            collectPolicyStatus.FoundNonRecoverableError(count);
        }

        /// <summary>
        /// The overloads without arguments each record a count of one, for example one failed read
        /// adds one to NumberOfNonRecoverableErrors.
        /// </summary>
        public void FoundNonRecoverableError()
        {
            FoundNonRecoverableError(1);
        }

        public void FoundRecoverableError(uint count)
        {
            collectPolicyStatus.FoundRecoverableError(count);
        }

        public void FoundRecoverableError()
        {
            FoundRecoverableError(1);
        }

        public void FoundWarning(uint count)
        {
            collectPolicyStatus.FoundWarning(count);
        }

        public void FoundWarning()
        {
            FoundWarning(1);
        }

        public uint NumberOfNonRecoverableErrors
        {
            get { return collectPolicyStatus.NumberOfNonRecoverableErrors; }
        }

        public uint NumberOfRecoverableErrors
        {
            get { return collectPolicyStatus.NumberOfRecoverableErrors; }
        }

        public uint NumberOfWarnings
        {
            get { return collectPolicyStatus.NumberOfWarnings; }
        }
    }
}
