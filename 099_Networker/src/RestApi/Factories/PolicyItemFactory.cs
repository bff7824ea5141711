/*
 * Wraps each protection policy from the API context in a PolicyItem and pairs it with the clients
 * that the context resolves for that policy through GetClientFromProtectionPolicy.
 */
using System.Collections.Generic;
using Networker.RestApi.Models;
using static Networker.RestApi.Models.ProtectionPolicies;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class PolicyItemFactory
    {
        internal PolicyItem Factory(PolicyApiContext policyApiContext, ProtectionPolicy protectionPolicy)
        {
            return new PolicyItem()
            {
                ProtectionPolicy = protectionPolicy,
                Clients = policyApiContext.GetClientFromProtectionPolicy(protectionPolicy)
            };
        }

        /// <summary>
        /// Gives exactly one item per protection policy, in context order, with no filtering.
        /// </summary>
        internal List<PolicyItem> FactoryAll(PolicyApiContext policyApiContext)
        {
            var policyItems = new List<PolicyItem>();
            foreach (var protectionPolicy in policyApiContext.ProtectionPolicies)
            {
                policyItems.Add(Factory(policyApiContext, protectionPolicy));
            }
            return policyItems;
        }
    }
}
