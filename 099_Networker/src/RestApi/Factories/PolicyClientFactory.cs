/*
 * Builds PolicyClient links between clients and policies. Each link is returned and is also
 * recorded on its policy item and on that item's policy info.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Common.Extensions;
using Networker.RestApi.Models;
using System.Collections.Generic;
using System.Linq;


namespace Networker.RestApi.Factories
{
    internal class PolicyClientFactory
    {
        /// <summary>
        /// Collects links from every policy item, then keeps one entry per "ClientID::PolicyID"
        /// key. For example, client 5 listed twice under policy 9 gives a single "5::9" entry.
        /// </summary>
        public List<PolicyClient> FactoryAll(PolicyApiContext policyApiContext, PolicyContext policyContext)
        {
            var results = new List<PolicyClient>();
            foreach (var policyItem in policyContext.PolicyItems)
            {
                var copyResults = Factory(policyApiContext, policyContext, policyItem);
                results.AddRange(copyResults);
            }
            return results.DistinctBy(x => x.ClientID + "::" + x.PolicyID).ToList();
        }

        public List<PolicyClient> Factory(PolicyApiContext policyApiContext, PolicyContext policyContext, PolicyItem policyItem)
        {
            var results = new List<PolicyClient>();
            foreach (var client in policyItem.Clients)
            {
                PolicyClient policyClient = new PolicyClient()
                {
                    ClientID = client.Id(),
                    ClientName = client.Name(),
                    ClientPlatform = policyItem.ClientPlataform(),
                    PolicyInfo = policyItem.PolicyInfo,
                    PolicyID = policyItem.PolicyId(),
                };

                results.Add(policyClient);

                // Each link also goes into the item's PolicyClients and, when PolicyInfo exists,
                // into its PolicyClient list; these lists are filled before deduplication, so
                // repeats stay there.
                policyItem.PolicyClients.Add(policyClient);
                policyItem?.PolicyInfo?.PolicyClient.Add(policyClient);
            }
            return results;
        }
    }
}
