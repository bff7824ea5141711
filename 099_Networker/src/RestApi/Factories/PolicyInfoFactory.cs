/*
 * Builds one PolicyInfo per policy item in the policy context, in item order, copying the id,
 * name, description, type and enabled flag from the item's accessors. Each new PolicyInfo is also
 * stored back on its PolicyItem, so later steps can reach it from the item.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class PolicyInfoFactory
    {
        internal List<PolicyInfo> FactoryAll(PolicyApiContext policyApiContext, PolicyContext policyContext)
        {
            var policyItems = policyContext.PolicyItems;
            var policyInfos = new List<PolicyInfo>();
            foreach (var policyItem in policyItems)
            {
                var policyInfo = Factory(policyApiContext, policyContext, policyItem);
                policyInfos.Add(policyInfo);
            }
            return policyInfos;
        }

        private PolicyInfo Factory(PolicyApiContext policyApiContext, PolicyContext policyContext, PolicyItem policyItem)
        {
            PolicyInfo policyInfo = new PolicyInfo()
            {
                PolicyID = policyItem.PolicyId(),
                PolicyName = policyItem.PolicyName(),
                PolicyDescription = policyItem.PolicyDescription(),
                PolicyType = policyItem.PolicyType(),
                Enabled = policyItem.Enabled()
            };
            // Because this is set on every call, running FactoryAll again replaces each item's
            // PolicyInfo with a fresh object.
            policyItem.PolicyInfo = policyInfo;
            return policyInfo;
        }
    }
}
